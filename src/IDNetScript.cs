/*
 * Wraps the Idnet service: it initializes on Awake, tries auto-login, and exposes login, logout,
 * key-value save and load, score posting and the leaderboard. Results come back through callbacks
 * that set static flags, which other scripts poll. A loaded value is passed through the
 * PlayerPrefs key "value": GetKeyString waits for the callback, writes the default on failure, and
 * the caller reads the result later with GetValue.
 */
using UnityEngine;
using Idnet;
using System.Collections;
using System.Collections.Generic;
 
public class IDNetScript : MonoBehaviour {
	private const string appID = "YOUR_APP_ID";

	public static bool disableLogo;
	public static bool loginStatus;
	public Texture2D blackPixel;
	/// <summary>
	/// A static copy of blackPixel, assigned in Awake so other scripts can use it without an
	/// instance.
	/// </summary>
	public static Texture2D blackBG;

	public static bool dataLoaded;

	public static bool loadDefault;

	/// <summary>
	/// SubmitScore posts only while this is true, and a successful post clears it.
	/// </summary>
	public static bool newHighScore = false;

	void Awake () 
	{
		// Initialize runs before every other Idnet call, including the auto-login right after it.
		Idnet.I.Initialize(appID, false);
		AutoLogin();
		// Backs up auto-login by polling for a logged-in user for about three seconds.
		StartCoroutine(CheckAutoLogin());
		blackBG = blackPixel;
	}


	private static void AutoLogin() 
	{
		loginStatus = false;

		// The callback may run later, and loginStatus stays false until it reports a logged-in
		// user.
		Idnet.I.AutoLogin((user, autoLoginException) => 
		{
			if (autoLoginException != null) 
			{
				Debug.LogError("Auto login failed.");
				Debug.LogException(autoLoginException);
			} 
			else 
			{
				if (User.LoggedIn()) 
				{
					Debug.Log("Auto login success. " + DisplayUser());
					loginStatus = true;
				} 
				else 
				{
					Debug.Log("User cancelled AutoLogin.");
				}
			}
		});
	}

	private static void LoginRegister() 
	{
		// If a user is already logged in, skip the dialog and just sync the flag.
		if (User.LoggedIn()) 
		{
			loginStatus = true;
			return;
		}

		Idnet.I.LoginRegister((loginRegisterException) => 
		{
			if (loginRegisterException != null) 
			{
				Debug.LogError("Login / Register failed.");
				Debug.LogException(loginRegisterException);
			} 
			else 
			{
				if (User.LoggedIn()) 
				{
					loginStatus = true;
					Debug.Log("User logged in: " + DisplayUser());
				} 
				else 
				{
					Debug.Log("User decided not to login.");
				}
			}
		});
	}

	private static void ProfileExampleCode() 
	{
		Idnet.I.Profile((profileException) => 
		{
			if (profileException != null) 
			{
				Debug.LogError("Unable to display IDNET Profile.");
				Debug.LogException(profileException);
			} 
			else 
			{
				Debug.Log("User closed the IDNET Profile window after viewing.");
			}
		});
	}


	private static void LogoutIDNet() 
	{
		if (!User.LoggedIn()) 
		{
			loginStatus = false;
			return;
		}
		
		Idnet.I.Logout((logoutException) => 
		{
			if (logoutException != null) 
			{
				Debug.LogError("Something went wrong when logging out.");
				Debug.LogException(logoutException);
			} 
			else 
			{
				loginStatus = false;
				// Clears the menu's loaded flags so online data and statistics load again for the
				// next user.
				MenuScriptCS.bOnlineDataLoaded = false;
				MenuScriptCS.bStatisticsLoaded = false;
				Debug.Log("User logged out successfully.");
			}
		});
	}

	private static void GetUserData(string saveKey) 
	{
		Idnet.I.Get<string>(saveKey, (keyValuePair, getException) => 
		{
			if (getException != null) 
			{
				Debug.LogError("Get failed for '" + keyValuePair.Key + "'");
				Debug.LogException(getException);
				// Even on failure, dataLoaded is set so the waiting coroutine ends, and
				// loadDefault tells it to write the default instead.
				dataLoaded = true;
				loadDefault = true;
			} 
			else 
			{
				Debug.Log("Retrieved '" + keyValuePair.Key + "' with value '" + keyValuePair.Value + "'.");
				dataLoaded = true;
				// Stores the result under the shared key that GetValue reads.
				PlayerPrefs.SetString("value", keyValuePair.Value);
				loadDefault = false;
			}
		});
	}

	private static void DeleteUserDataExampleCode() 
	{
		Idnet.I.DeleteKey("MessageOfTheDay", (key, deleteKeyException) => 
		{
			if (deleteKeyException != null) 
			{
				Debug.Log("Delete operation on '" + key + "' failed.");
				Debug.LogException(deleteKeyException);
			} 
			else 
			{
				Debug.Log("'" + key + "' key deleted from server.");
			}
		});
	}

	private static void SaveUserData(string saveKey, string saveValue) 
	{
		Idnet.I.Post<string>(saveKey, saveValue, (value, postException) => 
		                     {
			if (postException != null) 
			{
				Debug.LogError("Posting '" + value + "' failed.");
				Debug.LogException(postException);
			} 
			else 
			{
				Debug.Log("Posting '" + value + "' succeeded.");
			}
		});
	}


	private static void PostScore(int theScore) 
	{
		Idnet.I.PostHighscore(theScore, (score, postHighscoreException) => 
		                      {
			if (postHighscoreException != null) 
			{
				Debug.Log("Posting highscore failed.");
				Debug.LogException(postHighscoreException);
			} 
			else 
			{
				Debug.Log("Posted highscore successfully: " + score);
				// Cleared only on success, so a failed post is tried again by the next
				// SubmitScore.
				newHighScore = false;
			}
		});
	}

	private static void Leaderboard() 
	{
		Idnet.I.Leaderboard((leaderboard, leaderboardException) => 
		{
			if (leaderboardException != null) 
			{
				Debug.LogError("Leaderboard was unable to load.");
				Debug.LogException(leaderboardException);
			} 
			else 
			{
				Debug.Log("User has seen and closed Leaderboard.");
			}
		});
	}

	private static string DisplayUser() 
	{
		return "Nickname: " + Idnet.User.Current.Nickname + " Email: " + Idnet.User.Current.Email + " Logged In: " + Idnet.User.LoggedIn();
	}

	public void IDNetLogin()
	{
		LoginRegister();
	}

	public void Logout()
	{
		LogoutIDNet();
	}

	public void SubmitKey(string keyName, string keyValue)
	{
		SaveUserData(keyName, keyValue);
	}

	public void GetKeyString(string keyName, string defaultValue)
	{
		StartCoroutine(RetrieveString(keyName, defaultValue));
	}

	/// <summary>
	/// Returns whatever is stored, which is still the old value until RetrieveString has finished.
	/// </summary>
	public string GetValue()
	{
		return PlayerPrefs.GetString("value");
	}

	private IEnumerator RetrieveString(string keyName, string defaultValue)
	{
		// The flags are reset before the request so a leftover true from an earlier load cannot
		// end the wait at once.
		dataLoaded = false;
		loadDefault = false;

		GetUserData(keyName);
		
		// Checks once per frame until the callback sets dataLoaded, with no time limit.
		while(!dataLoaded)
			yield return null;

		if(loadDefault)
			PlayerPrefs.SetString("value", defaultValue);
	}

	private void SendRetrieveRequest(string key)
	{
	}

	public void ShowLeaderboard()
	{
		Leaderboard();
	}

	public void SubmitScore(int score)
	{
		if(newHighScore)
			PostScore(score);
	}

	/// <summary>
	/// At 60 frames per second the three second budget lasts about 180 frames, and the loop ends
	/// early once a user is logged in.
	/// </summary>
	private IEnumerator CheckAutoLogin()
	{
		float t = 3f;

		while(!User.LoggedIn() && t > 0)
		{
			t -= Time.deltaTime;
			yield return null;
		}

		// Only ever sets the flag to true, and leaves it unchanged when the wait times out.
		if(User.LoggedIn())
			loginStatus = true;
	}
}
