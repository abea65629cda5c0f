using UnityEngine;

public class SetScoreMultiple : MonoBehaviour
{
    public static SetScoreMultiple Instance;

    public float Mult;

    private void Awake()
    {
        Instance = this;
    }
}
