/*
 * After IDNetScript.disableLogo is set, turns off this object's BoxCollider and then disables this
 * component.
 */
using UnityEngine;

public class y8Logo : MonoBehaviour {

	void Update () {
		if(IDNetScript.disableLogo)
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
			gameObject.GetComponent<y8Logo>().enabled = false;
		}
	}
}
