/*
 * Camera follow where x eases toward the target, while y and z track it at fixed offsets.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    const float offsetY = 3.5f;
    const float offsetZ = -10f;
    const float damping = 0.4f;

    [HideInInspector] public Transform Target;

    Vector3 Velocity = Vector3.zero;

    void Start()
    {
    }

    void Update ()
	{
		if (Target == null)
			return;

		Vector3 smoothedPosition = Vector3.SmoothDamp (transform.position, Target.position, ref Velocity, damping);
		// Only x of the damped result is used; e.g. a target at y 2, z 0 puts the camera at y 5.5,
		// z -10.
		transform.position = new Vector3 (smoothedPosition.x, Target.position.y + offsetY, Target.position.z + offsetZ);
	}
}
