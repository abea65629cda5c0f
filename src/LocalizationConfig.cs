using UnityEngine;

public class LocalizationConfig : ScriptableObject
{
}
