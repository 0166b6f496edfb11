/*
 * Spins the object 10 degrees about Y every frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class SpinMagnet : MonoBehaviour {

	void Update () 
	{
		transform.Rotate(0, 10, 0);
	}
}
