/*
 * Spins a wheel and its shadow together to a chosen slot over SpinDuration seconds, then calls the
 * completion callback.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class SpinView : ILotteryView
{
    private int slotCount;
    public Ease EaseSpin;
    public int TurnOverCount=8;
    public float SpinDuration = 3f;
    public Transform ShadowTransform;
    public Transform WheelTransform;

    public override ILotteryView Initialize(int SlotCount)
    {
        slotCount = SlotCount;
        return this;
    }
    public override ILotteryView Select(int id,Action onComplete)
    {
        // Integer math truncates, e.g. 7 slots gives 51 degrees each, so id 2 with 8 turns is 102
        // + 2880 = 2982, applied clockwise via negative z; Initialize must set a nonzero slotCount
        // first.
        int angle = (360 / slotCount * id)+(360*TurnOverCount);

        Vector3 finishEulerAngle = Vector3.forward * -angle;
        ShadowTransform.DOLocalRotate(finishEulerAngle, SpinDuration).SetEase(EaseSpin);
        WheelTransform.DOLocalRotate(finishEulerAngle, SpinDuration)
            .SetEase(EaseSpin)
            .OnComplete(()=> {
                onComplete();
            });
        return this;
    }
}
