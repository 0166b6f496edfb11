/*
 * After IDNetScript.disableLogo is set, turns off this object's BoxCollider and Renderer to hide
 * it, then disables this component so the check stops.
 */
using UnityEngine;

public class y8MoreGames : MonoBehaviour {

	void Update () {
		if(IDNetScript.disableLogo)
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
			GetComponent<Renderer>().enabled = false;
			gameObject.GetComponent<y8MoreGames>().enabled = false;
		}
	}
}
