using UnityEngine;

/// <summary>
/// Sits on the object named "SoundManager" and plays the game's sounds.
/// </summary>
public class SoundManagerCS : MonoBehaviour {

	public enum OtherSounds { BinHit, BoardHit, BarrelHit }

	// One source per OtherSounds value, in the enum's order; the scene sets them.
	public AudioSource[] asOtherSounds;

	public void playSound(OtherSounds sound)
	{
		asOtherSounds[(int)sound].Play();
	}
}
