/*
 * Pairs a system language with the Toggle on the same GameObject, fetched on each access.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComponentLanguageButton : MonoBehaviour
{
    public SystemLanguage Language;
    public Toggle Toggle { get { return GetComponent<Toggle>(); } }
}
