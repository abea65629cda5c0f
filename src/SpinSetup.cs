/*
 * Asset listing the slot data from which Spin builds its slots.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Spin Context", menuName = "Scriptable Object/Spin Setup")]
public class SpinSetup : ScriptableObject
{
    public SlotData[] Slots;
}
