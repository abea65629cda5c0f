/*
 * Exposes a serialized GenerationData and creates it on first read if the field is null, so Value
 * never returns null.
 */
using UnityEngine;

public class ComponentGenerationData : MonoBehaviour
{
    [SerializeField]
    private GenerationData value;

    public GenerationData Value
    {
        get
        {
            if (value == null)
            {
                value = new GenerationData();
            }

            return value;
        }
    }
}
