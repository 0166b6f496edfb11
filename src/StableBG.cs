/*
 * Records the starting height and rotation, then restores both every frame, so X and Z can still
 * change but height and rotation stay fixed.
 */
using UnityEngine;

public class StableBG : MonoBehaviour {

	Vector3 defaultPos;
	Vector3 defaultRot;

	void Start () {
		defaultPos = transform.position;
		defaultRot = transform.eulerAngles;
	}
	
	void Update () {
		transform.position = new Vector3(transform.position.x, defaultPos.y, transform.position.z); 
		transform.eulerAngles = defaultRot;
	}
}
