/*
 * Slides the object 0.8 units per frame along X and snaps it back to its starting local position
 * once it has moved more than 25 past it.
 */
using UnityEngine;

public class TutArrowMove : MonoBehaviour {
	Vector3 v3DefaultPosition;

	void Start () {
		v3DefaultPosition = transform.localPosition;
	}
	
	void Update () {
		transform.Translate(0.8f, 0, 0);
		if(transform.localPosition.x > v3DefaultPosition.x + 25)
			transform.localPosition = v3DefaultPosition;
	}
}
