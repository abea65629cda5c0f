/*
 * Holds three inspector-set colour arrays, one per meteor kind; Start and Update do nothing.
 */
using UnityEngine;

public class ColorChooser : MonoBehaviour
{
    public UnityEngine.Color32[] meteorDestroyer;
    public UnityEngine.Color32[] meteorSlower;
    public UnityEngine.Color32[] meteorTrip;

    void Start () {

	}
	
	void Update () {
	
	}
}
