/*
 * Each test starts from emptied preferences and a fresh Scene, then drives it with the example's
 * commands or with raw touches and frames. Results are read back through GameObject.Find, which
 * sees only active objects, and through PlayerPrefs. Waits are given in seconds but run as whole
 * sixteenth-of-a-second frames, so the timing checks are checks of frame counts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs of ../shared/JOBS.md, driven through the example's scene and commands.
// The engine stand-in is static, so they stay in one class and run one at a time.
public class JobTests {
	/// <summary>
	/// Preferences are seeded before the Scene is built, and the single frame lets Start run before
	/// any command.
	/// </summary>
	static Scene Open(int earning, bool android = false, string bought = null) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("TotalEarning", earning);
		if (bought != null) PlayerPrefs.SetInt(bought, 1);
		var scene = new Scene(android);
		scene.Frame();
		return scene;
	}

	static bool Shown(string name) => GameObject.Find(name) != null;

	[Fact]
	public void OpeningAsksAnAdShowsEarningAndHidesBoughtLocks() {
		AdmobAd.Instance().interstitialAsked = false;
		Open(1234, bought: "Cat2");
		Assert.True(AdmobAd.Instance().interstitialAsked);
		// Per these checks, owning Cat2 hides the lock of type 3, so type N goes with the key
		// Cat(N-1).
		Assert.True(Shown("lock2") && !Shown("lock3") && Shown("lock4"));
		Assert.Equal("$ 1234", GameObject.Find("earning").GetComponent<TextMesh>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void OpenTypeStartsItsRaceAfterLoading() {
		var scene = Open(0, bought: "Cat3");
		scene.Run("tap 4");
		Assert.Equal("rival", PlayerPrefs.GetString("RaceType"));
		// The tap shows the loading object at once; the level change comes only after waiting.
		Assert.True(!Shown("dumycam") && Shown("loading"));
		scene.Run("wait 5");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("2", 15000)]
	[InlineData("3", 20000)]
	[InlineData("4", 30000)]
	public void LockedTypeIsOfferedFromItsPrice(string type, int price) {
		var scene = Open(price - 1);
		scene.Run("tap " + type);
		Assert.True(Shown("locked") && !Shown("unlock"));
		// The locked dialog lies in front of the buttons, so it is closed before the second tap.
		scene.Run("tap no");
		PlayerPrefs.SetInt("TotalEarning", price);
		scene.Run("tap " + type);
		Assert.True(Shown("unlock") && !Shown("locked"));
	}

	[Fact]
	public void UnlockOfferSpendsOnlyOnYes() {
		var scene = Open(50000);
		scene.Run("tap 2");
		scene.Run("tap no");
		Assert.False(Shown("unlock"));
		Assert.Equal(50000, PlayerPrefs.GetInt("TotalEarning"));
		scene.Run("tap 4");
		scene.Run("tap yes");
		Assert.True(!Shown("unlock") && Shown("lock2") && !Shown("lock4"));
		Assert.Equal((0, 1, 20000), (PlayerPrefs.GetInt("Cat1"), PlayerPrefs.GetInt("Cat3"), PlayerPrefs.GetInt("TotalEarning")));
	}

	[Fact]
	public void EscapeGoesBackAfterLoading() {
		var scene = Open(0);
		scene.Run("escape");
		Assert.True(Shown("loading"));
		scene.Run("wait 5");
		Assert.Equal("VehicleSelection", Application.loadedLevelName);
	}

	[Fact]
	public void TouchesPlayOnAndroid() {
		var scene = Open(15000, android: true);
		scene.Run("tap 2");
		scene.Run("tap yes");
		scene.Run("tap 2");
		Assert.Equal((1, 0, "sudden"), (PlayerPrefs.GetInt("Cat1"), PlayerPrefs.GetInt("TotalEarning"), PlayerPrefs.GetString("RaceType")));
		Assert.True(Shown("loading"));
	}

	[Fact]
	public void AndroidTouchActsOnlyWhenItEnds() {
		var scene = Open(0, android: true);
		var point = Camera.main.WorldToScreenPoint(GameObject.Find("3").transform.position);
		scene.Touch(point, TouchPhase.Began);
		scene.Touch(point, TouchPhase.Moved);
		Assert.False(Shown("locked"));
		scene.Touch(point, TouchPhase.Canceled);
		Assert.True(Shown("locked"));
	}

	[Fact]
	public void TapThatHitsNothingChangesNothing() {
		var scene = Open(0);
		// No collider lies under the earning text, so the answer equals the status from before.
		Assert.Equal(scene.Status(), scene.Run("tap earning"));
	}

	[Fact]
	public void PagesSlideBothWays() {
		var scene = Open(0);
		var page1 = scene.pages.page1.GetComponent<Animation>();
		var page2 = scene.pages.page2.GetComponent<Animation>();
		Assert.False(Shown("larrow"));
		scene.Run("right");
		Assert.True(Shown("larrow") && !Shown("rarrow"));
		Assert.Equal("levelSelectionSlider", page1.clip);
		scene.Run("wait 0.5");
		Assert.True(!Shown("page1") && Shown("page2"));
		Assert.Equal("levelSelectionSliderIn", page2.clip);
		scene.Run("left");
		Assert.True(Shown("rarrow") && !Shown("larrow"));
		Assert.Equal("levelSelectionSlider", page2.clip);
		scene.Run("wait 0.5");
		Assert.True(Shown("page1") && !Shown("page2"));
		Assert.Equal("levelSelectionSliderIn", page1.clip);
	}

	[Fact]
	public void NothingMovesBeforeItsTime() {
		var scene = Open(0);
		scene.Run("right");
		scene.Run("wait 0.375");
		Assert.True(Shown("page1") && !Shown("page2"));
		// The page switch comes between 6 and 7 frames after the call: 0.375 seconds is 6 frames,
		// and one more makes 7.
		scene.Run("wait 0.0625");
		Assert.True(Shown("page2"));
		scene.Run("tap BACK-01");
		// 4.8 seconds rounds to 77 frames and 0.1 seconds to 2, so the level loads within that
		// window.
		scene.Run("wait 4.8");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		scene.Run("wait 0.1");
		Assert.Equal("VehicleSelection", Application.loadedLevelName);
	}

	[Fact]
	public void SpriteFitsTheScreenRatio() {
		// Screen is static, so this size stays for the tests run after this one.
		Screen.width = 1280;
		Screen.height = 720;
		Screen.orientation = ScreenOrientation.Unknown;
		var sprite = Open(0).multires.transform;
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		// 0.6 × 1280 / 720 ≈ 1.0667. The background was made at x 100, so the expected x is about
		// 106.67.
		Assert.Equal(0.6 * 1280 / 720, sprite.localScale.x, 4);
		Assert.Equal(100 * 0.6 * 1280 / 720, sprite.localPosition.x, 3);
	}

	[Fact]
	public void OriginRingsItsLevelsAndTurns() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat("xaxis", 3);
		// Built by hand so that xaxis is in the preferences before the first frame.
		var scene = new Scene(false);
		scene.Frame();
		var obj = scene.origin.obj;
		Assert.Equal(0, scene.origin.transform.localEulerAngles.y);
		Assert.Equal("(0, -100, 600)", obj[0].transform.position.ToString());
		// These points lie 500 from (0, -100, 100) and 36 degrees apart: 500·sin 36° ≈ 293.89 and
		// 100 + 500·cos 36° ≈ 504.51.
		Assert.Equal("(293.89, -100, 504.51)", obj[1].transform.position.ToString());
		PlayerPrefs.SetFloat("xaxis", 0.5f);
		scene.Frame();
		scene.Frame();
		Assert.Equal(-12, scene.origin.transform.localEulerAngles.y);
		Assert.Equal(12, obj[9].transform.localEulerAngles.y);
	}

	[Fact]
	public void DraggingIsReported() {
		var scene = Open(0);
		var output = new StringWriter();
		Console.SetOut(output);
		// A three-frame drag makes the pressed LevelSelection object receive OnMouseDrag.
		scene.Run("drag LevelSelection");
		Assert.Contains("I am dragged", output.ToString());
	}
}
