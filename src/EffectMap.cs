/*
 * A ScriptableObject asset that maps each effect to its sprite and spin-appear particle prefab,
 * edited in the inspector as an array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu( fileName = "", menuName = "Scriptable Object/ Map_Effect")]
public class EffectMap : ScriptableObject
{
    [Serializable]
    public class EffectNode
    {
        public Effects Effect;
        public Sprite Sprite;
        public GameObject SpinAppearParticle;
    }
    
    [SerializeField]
    private EffectNode[] effectNodes;
    
    private Dictionary<Effects, EffectNode> effects;
    
    public EffectNode GetNode(Effects effectType)
    {
        // The lookup is built lazily on the first call. A duplicate Effect in the array makes
        // Dictionary.Add throw, and the array is not read again afterwards.
        if (effects == null)
        {
            effects = new Dictionary<Effects, EffectNode>();
            foreach (var item in effectNodes)
            {
                effects.Add(item.Effect,item);
            }
        }

        if (!effects.ContainsKey(effectType))
        {
            // An effect missing from the asset throws instead of returning null.
            throw new Exception(string.Format("{0} effect is not presented in EffectMap", effectType));
        }
        
        return effects[effectType];
    }
}
