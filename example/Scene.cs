// The host's part: builds the level-selection scene on the engine stand-in, as the Unity scene holds it,
// and turns the player's commands into input and frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the scene's objects for one run. Every command in Run advances the shared engine by whole
/// frames and answers with Status.
/// </summary>
public class Scene {
	/// <summary>
	/// Sixteen frames a second, so Wait turns seconds into frames: 0.375 gives 6 and 0.5 gives 8.
	/// </summary>
	public const float frame = 1f / 16;
	public LevelSelection selection;
	public Level_Selection_Controller pages;
	public Multires multires;
	public Origin origin;
	readonly bool android;
	readonly GameObject[] shown;

	public Scene(bool android) {
		this.android = android;
		// Loading first empties the engine's object list and coroutines, so nothing from an
		// earlier Scene survives.
		Application.LoadLevel("LevelSelection");
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
		Input.keys.Clear();
		Input.touches.Clear();
		Input.mouseHeld = false;
		// Made first so that Camera.main finds it. At z -10 it lies behind every tappable object,
		// which the rays cast along +z need.
		var camera = Make("Main Camera", 0, 0, -10).AddComponent<Camera>();
		selection = Make("LevelSelection", 0, -200, 0, null, 300, 60).AddComponent<LevelSelection>();
		selection.Camra = camera;
		selection.Levels = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Type buttons 1 to 4 sit at x -300, -100, 100 and 300, each with its lock as child 0.
			selection.Levels[i] = Make("" + (i + 1), -300 + 200 * i, 0, 0, null, 150, 100);
			Make("lock" + (i + 1), 0, 0, -1, selection.Levels[i]);
		}
		selection.earning = Make("earning", 0, 200, 0).AddComponent<TextMesh>().transform;
		selection.dumycam = Make("dumycam", 0, 0, -10).transform;
		selection.loading = Make("loading", 0, 0, -5);
		selection.loading.SetActive(false);
		// the dialogs lie in front of the race-type buttons
		selection.unlock = Make("unlock", 0, 0, -2, null, 800, 480).transform;
		// At world z -3, so a tap at its screen point (300, 90) hits it before the dialog behind
		// it.
		Make("yes", -100, -150, -1, selection.unlock.gameObject, 150, 60);
		Make("no", 100, -150, -1, selection.unlock.gameObject, 150, 60);
		selection.unlock.gameObject.SetActive(false);
		selection.locked = Make("locked", 0, 0, -2, null, 800, 480).transform;
		// A second object named no. Find skips inactive objects, so tap no reaches whichever
		// dialog is open, or the unlock one if both are.
		Make("no", 0, -150, -1, selection.locked.gameObject, 150, 60);
		selection.locked.gameObject.SetActive(false);
		Make("BACK-01", -350, 200, 0, null, 80, 60);
		pages = Make("Level_Selection_Controller", 0, 0, 0).AddComponent<Level_Selection_Controller>();
		pages.page1 = Make("page1", 0, 0, 1);
		pages.page2 = Make("page2", 0, 0, 1);
		pages.page1.AddComponent<Animation>();
		pages.page2.AddComponent<Animation>();
		pages.page2.SetActive(false);
		pages.larrow = Make("larrow", -380, 0, 0);
		pages.rarrow = Make("rarrow", 380, 0, 0);
		multires = Make("background", 100, 0, 20).AddComponent<Multires>();
		origin = Make("Origin", 0, -100, 100).AddComponent<Origin>();
		origin.obj = Enumerable.Range(1, 10).Select(i => Make("level" + i, 0, 0, 0, origin.gameObject)).ToArray();
		// Level 1's lock is left out, so Status lists lock2 to lock4 only.
		shown = new[] { selection.unlock.gameObject, selection.locked.gameObject }
			.Concat(selection.Levels.Skip(1).Select(l => l.transform.GetChild(0).gameObject))
			.Concat(new[] { selection.loading, pages.page1, pages.page2, pages.larrow, pages.rarrow }).ToArray();
	}

	/// <summary>
	/// Only objects given a width get a box collider, one unit deep, so only they can be hit by a
	/// press.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, float width = 0, float height = 0) {
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		if (width > 0) g.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return g;
	}

	public void Frame() { Engine.Frame(frame); }

	public void Wait(float seconds) {
		// Rounds to the nearest frame count. 0.03 seconds runs no frame, and neither does a
		// negative time.
		for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Frame();
	}

	public void Touch(Vector3 point, TouchPhase phase) {
		Input.touches.Add(new Touch { position = point, phase = phase });
		Frame();
		Input.touches.Clear();
	}

	public string Run(string line) {
		// Splits only once, so the name keeps any later spaces. A blank line leaves word[0] empty
		// and falls through to the help text.
		var word = line.Trim().Split(' ', 2);
		string arg = word.Length > 1 ? word[1].Trim() : "";
		switch (word[0]) {
			case "tap": return Press(arg, 1);
			// Held for three frames, so OnMouseDrag reaches the pressed object's behaviours three
			// times instead of once.
			case "drag": return Press(arg, 3);
			case "left": return Click(pages.larrow, pages.left);
			case "right": return Click(pages.rarrow, pages.right);
			case "escape":
				Input.keys.Add(KeyCode.Escape);
				Frame();
				Input.keys.Clear();
				return Status();
			case "wait":
				Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				return Status();
		}
		return "commands: tap NAME, drag NAME, escape, left, right, wait SECONDS";
	}

	// A press at the object's screen point, held for some frames; on Android a tap is a touch that begins and ends there.
	string Press(string name, int frames) {
		var g = GameObject.Find(name);
		if (g == null) return name + " is not shown";
		var point = Camera.main.WorldToScreenPoint(g.transform.position);
		// Only taps become touches on Android; drags still use the mouse.
		if (android && frames == 1) {
			Touch(point, TouchPhase.Began);
			Touch(point, TouchPhase.Ended);
		} else {
			Input.mousePosition = point;
			Input.mouseHeld = true;
			Wait(frames * frame);
			// The release frame lets the engine see the button go up, so the next press counts as
			// a new one.
			Input.mouseHeld = false;
			Frame();
		}
		return Status();
	}

	// The arrow buttons' calls, as Unity's UI makes them on a click.
	string Click(GameObject arrow, Action call) {
		if (!arrow.activeInHierarchy) return arrow.name + " is not shown";
		call();
		Frame();
		return Status();
	}

	public string Status() {
		return $"shown [{string.Join(" ", shown.Where(g => g.activeSelf).Select(g => g.name))}]"
			+ $" earning \"{selection.earning.GetComponent<TextMesh>().text}\" TotalEarning {PlayerPrefs.GetInt("TotalEarning")}"
			+ $" Cat1 {PlayerPrefs.GetInt("Cat1")} Cat2 {PlayerPrefs.GetInt("Cat2")} Cat3 {PlayerPrefs.GetInt("Cat3")}"
			+ $" RaceType \"{PlayerPrefs.GetString("RaceType")}\" level {Application.loadedLevelName}";
	}
}
