/*
 * One spin slot holding an effect. It starts from an initial effect, changes each time that effect
 * is collected, and maps the change to a display color from the spin settings.
 */
using System;
using UnityEngine;

[Serializable]
public class Slot
{
    private Effects contentCurrent;
    public Effects ContentInitial;
    private Spin.Settings _settings;
    public Action<Effects> OnCollectEffect;

    public Slot(Effects content, Spin.Settings settings)
    {
        ContentInitial = content;
        ContentCurrent = content;
        _settings = settings;
    }

    public bool IsChanged
    {
        get { return ContentCurrent != ContentInitial; }
    }

    public Effects ContentCurrent
    {
        get { return contentCurrent; }
        set { contentCurrent = value; }
    }

    public void UpdateContent()
    {
        // Once effect is used, change it accroding to following rules 

        EventSystem.Default.Queue(new EventCollectEffect(ContentCurrent));
        
        if(OnCollectEffect != null)
            OnCollectEffect(contentCurrent);
    
        // ResourceMultiply becomes ReduceEffectDuration, which then stays; any other effect
        // becomes ResourceMultiply, so a third kind takes two collections to reach
        // ReduceEffectDuration.
        switch (ContentCurrent)
        {
            case Effects.ReduceEffectDuration:
            {
                ContentCurrent = Effects.ReduceEffectDuration;
            }
                break;
            case Effects.ResourceMultiply:
            {
                ContentCurrent = Effects.ReduceEffectDuration;
            }
                break;

            default:
            {
                ContentCurrent = Effects.ResourceMultiply;
            }
                break;
        }
    }

    /// <summary>
    /// Restoring the initial effect also makes GetColor return the default color.
    /// </summary>
    public void Reset()
    {
        ContentCurrent = ContentInitial;
    }

    public Color GetColor()
    {
        // Unchanged slots use the default color; e.g. a slot starting as ResourceMultiply shows
        // the negative color once collected.
        if (IsChanged == false)
            return _settings.ColorDefault;
        else
        {
            switch (ContentCurrent)
            {
                case Effects.ResourceMultiply:
                    return _settings.ColorPositiveEffect;
                case Effects.ReduceEffectDuration:
                    return _settings.ColorNegativeEffect;
                default:
                    return _settings.ColorDefault;
            }
        }
    }
}
