/*
 * Maps between ObstacleType and PoolableType by matching member names, case-sensitively; a value
 * whose name has no counterpart maps to MeteorRed.
 */
using System;

public static class ObstacleExtensions
{
    public static PoolableType ToPoolable(this ObstacleType obstacleType)
    {
        if (Enum.IsDefined(typeof(PoolableType), obstacleType.ToString()))
        {
            return (PoolableType) Enum.Parse(typeof(PoolableType), obstacleType.ToString());
        }

        return PoolableType.MeteorRed;
    }

    public static ObstacleType ToObstacle(this PoolableType poolable)
    {
        if (Enum.IsDefined(typeof(ObstacleType), poolable.ToString()))
        {
            return (ObstacleType)Enum.Parse(typeof(ObstacleType), poolable.ToString());
        }

        return ObstacleType.MeteorRed;
    }
    
    /// <summary>
    /// True when the pooled type's name also names an ObstacleType member.
    /// </summary>
    public static bool IsObstacle(this PoolableType poolable)
    {
        return Enum.IsDefined(typeof(ObstacleType), poolable.ToString());
    }
}
