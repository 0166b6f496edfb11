using UnityEngine;

/// <summary>
/// Sits on the object named "Player" and keeps the level's score.
/// </summary>
public class InGameScriptCS : MonoBehaviour {

	float fLevelScore;

	public void incrementLevelScore(float fAmount)
	{
		fLevelScore += fAmount;
	}

	public float getLevelScore()
	{
		return fLevelScore;
	}
}
