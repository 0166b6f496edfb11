// The host's part, which Unity would do: builds one scene of the scripts in code, as a scene load would,
// then plays frames while it does what the player and the menu would.
using System;
using UnityEngine;

/// <summary>
/// Main pokes the scripts as a player or the menu would, then Play gives the scene frames, since
/// the stub engine runs Awake, Start, Update and coroutines only inside Engine.Frame.
/// </summary>
public static class Program {
	/// <summary>
	/// Serves both Build, which makes one object per name, and Main, which finds each by name to
	/// break it.
	/// </summary>
	static readonly string[] Obstacles = { "DustBin1", "Board", "Barrel" };

	public static void Build() {
		new GameObject("Player").AddComponent<InGameScriptCS>();
		var sounds = new GameObject("SoundManager");
		// The three sources follow the order of SoundManagerCS.OtherSounds, because playSound
		// indexes the array by the enum value: BarrelHit is 2, so it plays the third source, and
		// fewer sources would throw.
		sounds.AddComponent<SoundManagerCS>().asOtherSounds = new[] { sounds.AddComponent<AudioSource>(), sounds.AddComponent<AudioSource>(), sounds.AddComponent<AudioSource>() };
		foreach (string name in Obstacles) {
			var obstacle = new GameObject(name);
			obstacle.AddComponent<BreakObject>();
			// DustBin1 gets no children; the others get a Base as child 0 and an animated Model as
			// child 1, the index the tests reach through GetChild(1), so the order of these
			// SetParent calls matters.
			if (name == "DustBin1")
				continue;
			new GameObject(name + "Base").transform.SetParent(obstacle.transform);
			var model = new GameObject(name + "Model");
			model.AddComponent<Animation>();
			model.transform.SetParent(obstacle.transform);
		}
		var net = new GameObject("IDNet");
		net.AddComponent<IDNetScript>().blackPixel = new Texture2D(1, 1);
		var misc = net.AddComponent<IDNetMisc>();
		misc.logout = new GameObject("Logout");
		misc.loggedinAs = new GameObject("LoggedinAs");
		misc.nick = new GameObject("Nick").AddComponent<TextMesh>();
		var logo = new GameObject("Logo");
		logo.AddComponent<y8Logo>();
		logo.AddComponent<BoxCollider>();
		var moreGames = new GameObject("MoreGames");
		moreGames.AddComponent<y8MoreGames>();
		moreGames.AddComponent<BoxCollider>();
		moreGames.AddComponent<Renderer>();
		var button = new GameObject("Button").AddComponent<ChangeButtonPos>();
		// The tests expect the button to end at this position and scale once both disableLogo and
		// setButtonPos are set.
		button.y8Pos = new Vector3(4, -2, 0);
		button.y8Scale = new Vector3(0.5f, 0.5f, 1);
		new GameObject("Magnet").AddComponent<SpinMagnet>();
		new GameObject("TutArrow").AddComponent<TutArrowMove>();
		new GameObject("Background").AddComponent<StableBG>().transform.position = new Vector3(0, 10, 50);
		new GameObject("Patch").AddComponent<PatchData>().pathType = PathType.Straight;
	}

	/// <summary>
	/// The stub's clock advances 1/60 second per frame, so Play(60) is one second of game time.
	/// </summary>
	public static void Play(int frames) {
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	static string On(bool value) => value ? "on" : "off";

	static void Main() {
		Build();
		Play(1);
		foreach (string name in Obstacles)
			GameObject.Find(name).GetComponent<BreakObject>().StartBreaking();
		Play(130);
		float score = GameObject.Find("Player").GetComponent<InGameScriptCS>().getLevelScore();
		Console.WriteLine("Score: " + score);

		var net = GameObject.Find("IDNet").GetComponent<IDNetScript>();
		var misc = net.GetComponent<IDNetMisc>();
		// Logging in reads a nickname and an email from the console; the frame after it is what
		// the printed nick text is read after.
		net.IDNetLogin();
		Play(1);
		Console.WriteLine("Menu shows: '" + misc.nick.text + "'");
		net.SubmitKey("bestRun", score.ToString());
		net.GetKeyString("bestRun", "0");
		Play(1);
		Console.WriteLine("Read bestRun: " + net.GetValue());
		// Nothing is saved under coins; the tests expect such a read to return the given default.
		net.GetKeyString("coins", "0");
		Play(1);
		Console.WriteLine("Read coins, never saved: " + net.GetValue());
		// SubmitScore posts only while this flag is set and clears it, as the tests check; the
		// cast truncates the float score.
		IDNetScript.newHighScore = true;
		net.SubmitScore((int)score);
		net.ShowLeaderboard();
		net.Logout();
		Play(1);
		Console.WriteLine("After logout the menu shows: '" + misc.nick.text + "', logout " + On(misc.logout.activeSelf));

		var background = GameObject.Find("Background").transform;
		background.Translate(3, 3, 3);
		background.Rotate(0, 45, 0);
		IDNetScript.disableLogo = ChangeButtonPos.setButtonPos = true;
		Play(1);
		var logo = GameObject.Find("Logo");
		Console.WriteLine("Logo: collider " + On(logo.GetComponent<BoxCollider>().enabled) + ", script " + On(logo.GetComponent<y8Logo>().enabled));
		var moreGames = GameObject.Find("MoreGames");
		Console.WriteLine("More games: renderer " + On(moreGames.GetComponent<Renderer>().enabled) + ", collider " + On(moreGames.GetComponent<BoxCollider>().enabled) + ", script " + On(moreGames.GetComponent<y8MoreGames>().enabled));
		var button = GameObject.Find("Button");
		Console.WriteLine("Button: at " + button.transform.position + ", scale " + button.transform.localScale + ", script " + On(button.GetComponent<ChangeButtonPos>().enabled));
		Console.WriteLine("Magnet: rotation " + GameObject.Find("Magnet").transform.eulerAngles);
		Console.WriteLine("Tutorial arrow: at " + GameObject.Find("TutArrow").transform.position);
		Console.WriteLine("Background: at " + background.position + ", rotation " + background.eulerAngles);
	}
}
