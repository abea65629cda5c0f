/*
 * Holds one UI Image reference for a spin indicator.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinIndicator : MonoBehaviour
{
    public Image image;
}
