/*
 * Swaps the in-game Spine character by assigning new skeleton data and reinitializing with
 * overwrite.
 */
using Spine.Unity;
using UnityEngine;

public class CharacterSkinIngame : MonoBehaviour
{
    [SerializeField] SkeletonAnimation skeletonAnimation;

    public void DisplaySkin(SkeletonDataAsset dataAsset)
    {
        skeletonAnimation.skeletonDataAsset = dataAsset;
        skeletonAnimation.Initialize(true);
    }
}
