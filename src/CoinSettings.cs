using UnityEngine;

public class CoinSettings : MonoBehaviour
{
    public static CoinSettings Instance;

    public float RunningSpeed;

    private void Awake()
    {
        Instance = this;
    }
}
