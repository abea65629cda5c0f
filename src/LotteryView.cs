/*
 * Scene component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class LotteryView : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	
	void Update ()
	{
		
	}
}
