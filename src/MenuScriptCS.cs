/*
 * Two static flags that the tests expect logout to clear.
 */
using UnityEngine;

public class MenuScriptCS : MonoBehaviour {
	public static bool bOnlineDataLoaded;
	public static bool bStatisticsLoaded;
}
