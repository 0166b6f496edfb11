/*
 * Stores a PathType value on its GameObject for other code to read.
 */
using UnityEngine;

public class PatchData : MonoBehaviour {
	public PathType pathType;
}
