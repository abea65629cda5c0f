/*
 * Holds the name label and image of one character UI entry.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSkinUI : MonoBehaviour
{
    public TextMeshProUGUI NameLabel;
    public Image CharacterImage;
}
