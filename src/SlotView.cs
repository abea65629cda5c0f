/*
 * Draws one slot. The strokes, handles and shadow take its color, and the content image takes the
 * effect's sprite from the effect map. Appear particles spawn in a container placed at the
 * content's position, and FlowContent flies the content to a target then snaps it back. Initialize
 * must run first, since it sets the map, the container and the return position; every setter
 * returns this for chaining.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SlotView
{
    private EffectMap _map;
    public Image SmallStroke; 
    public Image LeftHandle;
    public Image RightHandle;
    public Image BigStroke;
    public Image Shadow;
    public Image SlotContent;
    public Transform AppearEffectContainer;
    public SpinIndicator Indicator;

    private Transform _flowTarget;
    private Vector3 _initialPosion;
    private Sequence sequence;

    public SlotView() 
    {
       
    }
    public SlotView Initialize(EffectMap map,Transform flowTarget)
    {
        _map = map;
        AppearEffectContainer = new GameObject("AppearEffectContainer").transform;
        AppearEffectContainer.position = SlotContent.transform.position;
        AppearEffectContainer.SetParent(SlotContent.transform.parent);
        _flowTarget = flowTarget;
        _initialPosion = SlotContent.transform.localPosition;
        sequence = DOTween.Sequence();
        return this;
    }
    public SlotView SetColor(Color color)
    {
        SmallStroke.color = color;
        LeftHandle.color = color;
        RightHandle.color = color;
        BigStroke.color = color;
        Shadow.color=color.ChangeBrightness(-0.3f);
        return this;
    }
    public SlotView SetContent(Effects effect)
    {
        SlotContent.sprite = _map.GetNode(effect).Sprite;
        return this;
    }
    public SlotView SetAppearEffect(Effects effect)
    {
        // Keeps only one appear effect; Unity's Destroy is deferred to the end of the frame, so
        // the old child still counts until then.
        if (AppearEffectContainer.childCount>0)
            GameObject.Destroy(AppearEffectContainer.GetChild(0).gameObject);
    
        var particle=GameObject.Instantiate(_map.GetNode(effect).SpinAppearParticle,AppearEffectContainer).GetComponent<ParticleSystem>();
        particle.Play();
        return this;
    }

    public SlotView FlowContent(Action OnCompleted)
    {
        // A new sequence each call: one that has started or been killed takes no more tweens.
        sequence = DOTween.Sequence().Append(SlotContent.transform.DOMove(_flowTarget.position, .5f)
            .OnComplete(() => {
                // The content snaps back to its start before the callback runs, so the slot looks
                // ready for the next flow.
                SlotContent.transform.localPosition = _initialPosion;
                OnCompleted();
            })
            .SetEase(Ease.InCubic));

        return this;
    }
}
