/*
 * Plays a one-time break reaction for an obstacle after StartBreaking is called, picking the
 * reaction by whether the object's name contains DustBin1, Board or Barrel. Update runs it in two
 * phases. First, for a single frame, it adds score, plays a sound and starts a tilt or a break
 * animation. Then it keeps moving the bin upward for about two seconds, or waits for the break
 * clip to end and switches to the idle clip.
 */
using UnityEngine;

public class BreakObject : MonoBehaviour {

	bool bStartBreak, bBreak;

	float fTimer;

	InGameScriptCS hInGameScriptCS;
	SoundManagerCS hSoundManagerCS;


	void Start () {
		hInGameScriptCS = (InGameScriptCS)GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
		hSoundManagerCS = (SoundManagerCS)GameObject.Find("SoundManager").GetComponent(typeof(SoundManagerCS));

		bStartBreak = bBreak = false;
		fTimer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The first phase lasts exactly one frame, because the flag is cleared at the end of this
		// block.
		if(bStartBreak)
		{
			if(name.Contains("DustBin1"))
			{
				transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, -30);
				// Sets a two second budget, which the follow-up phase spends by subtracting
				// Time.deltaTime each frame.
				fTimer = 2;

				hInGameScriptCS.incrementLevelScore(100.0f);
				hSoundManagerCS.playSound(SoundManagerCS.OtherSounds.BinHit);
			}
			else if(name.Contains("Board"))
			{
				transform.GetChild(1).GetComponent<Animation>().Play("Board_Break");
				hInGameScriptCS.incrementLevelScore(150.0f);
				hSoundManagerCS.playSound(SoundManagerCS.OtherSounds.BoardHit);
			}
			else if(name.Contains("Barrel"))
			{
				transform.GetChild(1).GetComponent<Animation>().Play("Barrel_Break");
				hInGameScriptCS.incrementLevelScore(200.0f);
				hSoundManagerCS.playSound(SoundManagerCS.OtherSounds.BarrelHit);
			}

			bBreak = true;
			bStartBreak = false;
		}
		else if(bBreak)
		{
			if(name.Contains("DustBin1"))
			{
				if(fTimer > 0)
				{
					// Moves 5 units every frame in local space, so the total distance depends on
					// the frame rate.
					transform.Translate(0, 5, 0);
					fTimer -= Time.deltaTime;
				}
				else
					bBreak = false;
			}
			else if(!transform.GetChild(1).GetComponent<Animation>().isPlaying)
			{
				// Reached only after the break clip on child 1 has stopped, so that child must
				// hold the Animation with both clips.
				if(name.Contains("Board"))
					transform.GetChild(1).GetComponent<Animation>().Play("Board_Idle");
				else
					transform.GetChild(1).GetComponent<Animation>().Play("Barrel_Idle");

				bBreak = false;
			}
		}
	}

	/// <summary>
	/// Only raises the flag, and the work happens in the next Update, so several calls before then
	/// still break the object once.
	/// </summary>
	public void StartBreaking()
	{
		bStartBreak = true;
	}
}
