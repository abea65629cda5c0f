using Spine.Unity;
using UnityEngine;

[CreateAssetMenu(fileName = "CharacterContext", menuName = "Scriptable Object/Character Context")]
public class CharacterContext : ScriptableObject
{
    public CharacterType Type;
    public int ID;
    public string Name;
    public Sprite Thumbnail;
    public SkeletonDataAsset CharacterSkeleton;
    public float DefaultDirection;
    public int AdPrice;
    public int SoftPrice;
    public int HardPrice;
    public Currency AdditionalCurrency;
    public AudioClip Rudy1;
    public AudioClip Rudy2;
    public AudioClip Rudy3;
}
