/*
 * Asset holding three color arrays, one per meteor kind, picked by obstacle type; MeteorView reads
 * entries 0 to 2 of the chosen array.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ObstacleContext", menuName = "Scriptable Object/Meteor Context")]
public class MeteorContext : ScriptableObject
{
    public Color32[] meteorDestroyer;
    public Color32[] meteorSlower;
    public Color32[] meteorTrip;

    public Color32[] GetByType(ObstacleType type)
    {
        switch (type)
        {
            case ObstacleType.MeteorRed:
                return meteorDestroyer;
            case ObstacleType.MeteorGreen:
                return meteorTrip;
            case ObstacleType.MeteorBlue:
                return meteorSlower;
            // Any other type falls back to the destroyer colors, the same as red.
            default:
                return meteorDestroyer;
        }
    }
}
