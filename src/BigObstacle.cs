/// <summary>
/// Obstacle variant that adds nothing to BaseObstacle, so only its type sets it apart.
/// </summary>
public class BigObstacle : BaseObstacle
{
}
