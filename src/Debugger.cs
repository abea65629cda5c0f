/*
 * Publishes the most recently awakened instance and its RunOnlyLocation through a static field.
 */
using UnityEngine;

public class Debugger : MonoBehaviour
{
	public static Debugger Instance;

	public TestLocationName RunOnlyLocation;
	
	private void Awake()
	{
		Instance = this;
	}
}
