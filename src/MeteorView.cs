/*
 * Recolors a Spine meteor and its child particles from a MeteorContext; Initialize must run before
 * SetColor, which uses the stored context and animation.
 */
using Spine.Unity;
using UnityEngine;

public class MeteorView : MonoBehaviour
{
    private MeteorContext _meteorContext;
    private SkeletonAnimation _skeletonAnimation;

    public MeteorView Initialize(MeteorContext meteorContext)
    {
        _meteorContext = meteorContext;
        _skeletonAnimation = GetComponent<SkeletonAnimation>();
        return this;
    }

    public void SetColor(ObstacleType type)
    {
        // The chosen array needs at least three entries: 0 tints the body, 1 and 2 the two back
        // slots.
        _skeletonAnimation.Skeleton.FindSlot("Meteor").SetColor(_meteorContext.GetByType(type)[0]);
        _skeletonAnimation.Skeleton.FindSlot("Back_1").SetColor(_meteorContext.GetByType(type)[1]);
        _skeletonAnimation.Skeleton.FindSlot("Back_2").SetColor(_meteorContext.GetByType(type)[2]);

        // Red meteors keep their particles' prefab colors.
        if (type == ObstacleType.MeteorRed)
            return;

        var partycles = GetComponentsInChildren<ParticleSystem>(true);

        for (int i = 0; i < partycles.Length; i++)
        {
            // Particle systems 0 to 4 in hierarchy order, inactive ones included, take color 1;
            // the rest take color 2.
            var color = _meteorContext.GetByType(type)[i <= 4 ? 1 : 2];

            var grad = partycles[i].colorOverLifetime.color.gradient;
            var colors = grad.colorKeys;

            for (int j = 0; j < grad.colorKeys.Length; j++)
            {
                colors[j].color = color;
            }
            // colorKeys hands back a copy, so the edited array is written back; alpha keys stay
            // untouched, keeping any fade.
            grad.colorKeys = colors;

            var colorOverLifetime = partycles[i].colorOverLifetime;
            colorOverLifetime.color = grad;
        }
    }
}
