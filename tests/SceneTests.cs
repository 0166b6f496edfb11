// The game's behaviour, through the real scripts in the example's scene on the stand-in engine.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Xunit makes a new instance per test, so the constructor rebuilds the scene, but statics such as
/// the flags, the ID.net user and saves, Time.time and the Console streams outlive Engine.Clear,
/// hence tests run one at a time.
/// </summary>
public class SceneTests {
	readonly IDNetScript net;
	readonly IDNetMisc misc;

	// A fresh scene, logged out, after its first frame.
	public SceneTests() {
		// Resets flags a previous test may have left set, since Engine.Clear does not touch them.
		IDNetScript.disableLogo = ChangeButtonPos.setButtonPos = IDNetScript.newHighScore = false;
		Engine.Clear();
		Program.Build();
		Engine.Frame();
		net = Find<IDNetScript>("IDNet");
		misc = Find<IDNetMisc>("IDNet");
		// Logs out so no user remembered by an earlier test carries into this one.
		net.Logout();
	}

	static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// Input is the nickname and the email on separate lines; an empty first line cancels the
	/// login.
	/// </summary>
	void Login(string input) {
		Console.SetIn(new StringReader(input));
		net.IDNetLogin();
	}

	[Theory]
	[InlineData("DustBin1", 100, SoundManagerCS.OtherSounds.BinHit)]
	[InlineData("Board", 150, SoundManagerCS.OtherSounds.BoardHit)]
	[InlineData("Barrel", 200, SoundManagerCS.OtherSounds.BarrelHit)]
	public void BreakingAnObstacleScoresPlaysItsSoundAndMoves(string name, float score, SoundManagerCS.OtherSounds sound) {
		var obstacle = GameObject.Find(name).transform;
		obstacle.GetComponent<BreakObject>().StartBreaking();
		// The score is expected to stay zero until the next frame.
		Assert.Equal(0, Find<InGameScriptCS>("Player").getLevelScore());
		Engine.Frame();
		Assert.Equal(score, Find<InGameScriptCS>("Player").getLevelScore());
		// Only the obstacle's own source should play: for Board the expected flags are false,
		// true, false.
		Assert.Equal(Enumerable.Range(0, 3).Select(i => i == (int)sound), Find<SoundManagerCS>("SoundManager").asOtherSounds.Select(s => s.isPlaying));
		if (name == "DustBin1") {
			Assert.Equal(-30, obstacle.eulerAngles.z);
			Program.Play(200);
			Assert.InRange(obstacle.position.y, 600, 605);
		} else {
			// Child 1 is the Model, since Build parents the Base first.
			var animation = obstacle.GetChild(1).GetComponent<Animation>();
			Assert.True(animation.IsPlaying(name + "_Break"));
			// 61 frames pass the one second a stub clip lasts, so the break clip has ended and the
			// idle one should be playing.
			Program.Play(61);
			Assert.True(animation.IsPlaying(name + "_Idle"));
		}
	}

	/// <summary>
	/// Setting setButtonPos is expected to disable the button after one frame; only with
	/// disableLogo set should it move and shrink and the logo and more-games parts switch off.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LogoScriptsAndButtonFollowDisableLogo(bool disable) {
		var button = Find<ChangeButtonPos>("Button");
		IDNetScript.disableLogo = disable;
		Engine.Frame();
		Assert.True(button.enabled);
		ChangeButtonPos.setButtonPos = true;
		Engine.Frame();
		Assert.False(button.enabled);
		Assert.Equal(disable ? button.y8Pos : new Vector3(), button.transform.position);
		Assert.Equal(disable ? button.y8Scale : new Vector3(1, 1, 1), button.transform.localScale);
		Assert.Equal(!disable, Find<BoxCollider>("Logo").enabled);
		Assert.Equal(!disable, Find<y8Logo>("Logo").enabled);
		Assert.Equal(!disable, Find<Renderer>("MoreGames").enabled);
		Assert.Equal(!disable, Find<BoxCollider>("MoreGames").enabled);
		Assert.Equal(!disable, Find<y8MoreGames>("MoreGames").enabled);
	}

	[Fact]
	public void LoginShowsTheNicknameAndLogoutClearsTheMenu() {
		// Set true first so the test can see logout clear them.
		MenuScriptCS.bOnlineDataLoaded = MenuScriptCS.bStatisticsLoaded = true;
		Login("runner1\nrunner1@example.com\n");
		Assert.True(IDNetScript.loginStatus);
		Engine.Frame();
		Assert.True(misc.logout.activeSelf && misc.loggedinAs.activeSelf);
		Assert.Equal("runner1", misc.nick.text);
		net.Logout();
		Engine.Frame();
		Assert.False(IDNetScript.loginStatus || MenuScriptCS.bOnlineDataLoaded || MenuScriptCS.bStatisticsLoaded);
		Assert.False(misc.logout.activeSelf || misc.loggedinAs.activeSelf);
		Assert.Equal("", misc.nick.text);
	}

	[Fact]
	public void CancelledLoginLeavesLoginStatusFalse() {
		Login("");
		Assert.False(IDNetScript.loginStatus);
	}

	/// <summary>
	/// The ID.net user survives Engine.Clear, so after a login the next rebuilt scene's first frame
	/// is expected to log in without input.
	/// </summary>
	[Fact]
	public void AwakeLogsInOnlyARememberedUser() {
		Engine.Clear();
		Program.Build();
		Engine.Frame();
		Assert.False(IDNetScript.loginStatus);
		Login("runner1\nrunner1@example.com\n");
		Engine.Clear();
		Program.Build();
		Engine.Frame();
		Assert.True(IDNetScript.loginStatus);
		Assert.Same(Find<IDNetScript>("IDNet").blackPixel, IDNetScript.blackBG);
	}

	[Fact]
	public void SavedKeyReadsBackAndAKeyNeverSavedReadsTheDefault() {
		Login("runner1\nrunner1@example.com\n");
		net.SubmitKey("bestRun", "450");
		net.GetKeyString("bestRun", "0");
		Engine.Frame();
		Assert.Equal("450", net.GetValue());
		net.GetKeyString("neverSaved", "7");
		Engine.Frame();
		Assert.Equal("7", net.GetValue());
	}

	/// <summary>
	/// 900 goes in while newHighScore is false and must not reach the board; 800 goes in with it
	/// set, which also clears it.
	/// </summary>
	[Fact]
	public void HighScoreIsPostedOnlyWhileNewHighScoreIsSet() {
		Login("scorer\nscorer@example.com\n");
		var output = new StringWriter();
		Console.SetOut(output);
		net.SubmitScore(900);
		IDNetScript.newHighScore = true;
		net.SubmitScore(800);
		Assert.False(IDNetScript.newHighScore);
		net.ShowLeaderboard();
		Assert.Contains("scorer 800", output.ToString());
		Assert.DoesNotContain("900", output.ToString());
	}

	[Fact]
	public void MagnetTurnsTenDegreesAFrame() {
		var magnet = GameObject.Find("Magnet").transform;
		float spin = magnet.eulerAngles.y;
		Engine.Frame();
		Assert.Equal(spin + 10, magnet.eulerAngles.y);
	}

	/// <summary>
	/// 30 frames give +24, 0.8 a frame; the next frame is expected to land 0.8 below the start,
	/// compared to 3 decimals since float steps add rounding.
	/// </summary>
	[Fact]
	public void ArrowMovesAndSnapsBackPast25() {
		var arrow = GameObject.Find("TutArrow").transform;
		float x = arrow.position.x;
		Program.Play(30);
		Assert.Equal(x + 24, arrow.position.x, 3);
		Engine.Frame();
		Assert.Equal(x - 0.8f, arrow.position.x, 3);
	}

	[Fact]
	public void BackgroundKeepsItsHeightAndRotation() {
		var background = GameObject.Find("Background").transform;
		var start = background.position;
		background.Translate(3, 3, 3);
		background.Rotate(0, 45, 0);
		Engine.Frame();
		// Expected: x and z keep the move, y returns to its built height and the rotation to zero.
		Assert.Equal(new Vector3(start.x + 3, start.y, start.z + 3), background.position);
		Assert.Equal(new Vector3(), background.eulerAngles);
	}
}
