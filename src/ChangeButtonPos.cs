/*
 * Waits for the shared setButtonPos flag, applies the alternate position and scale only if
 * IDNetScript.disableLogo is set, and then disables itself either way.
 */
using UnityEngine;

public class ChangeButtonPos : MonoBehaviour {
	public Vector3 y8Pos;
	public Vector3 y8Scale;

	public static bool setButtonPos = false;

	void Update () {
		if(setButtonPos)
		{
			if(IDNetScript.disableLogo)
			{
				transform.localPosition = y8Pos;
				transform.localScale	= y8Scale;
			}

			gameObject.GetComponent<ChangeButtonPos>().enabled = false;
		}
	}
}
