/*
 * Abstract lottery view, set up with a slot count, then told which slot to select.
 */
using UnityEngine;

public abstract class ILotteryView : MonoBehaviour
{
    public abstract ILotteryView Select(int id, System.Action onComplete);
    public abstract ILotteryView Initialize(int SlotCount);
}
