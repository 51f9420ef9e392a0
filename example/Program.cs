// The example host: plays Unity's part for the game's scripts on the engine stand-in. It loads the
// scenes of Scenes.cs, starts at MainMenu and takes a player's commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEditor;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Ids returned by Input.TouchDown for touches still held down; "release" lifts every one of
	/// them and empties the list, so touches can pile up between releases.
	/// </summary>
	static readonly List<int> fingers = new List<int>();

	public static void Main(string[] args)
	{
		// Must be set before Register and the first load, because the GamePlay builder reads
		// Scenes.Shoot each time it builds the scene.
		Scenes.Shoot = args.Contains("shoot");
		// A fixed seed, so the same command input gives the same sequence of Random.Range results,
		// such as enemy lanes.
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		Engine.LoadScene("MainMenu");
		// One frame runs after the load, so the first Show prints the scene as it stands after
		// that frame.
		Engine.Frame();
		Show();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped with no echo and no Show.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit") break;
			// Any exception from a command, including a missing argument or a bad number, is
			// printed after "? " and does not end the loop; Show still runs.
			try { Command(words, line.Trim()); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
			Show();
		}
		Engine.Quit();
	}

	/// <summary>
	/// Commands that return (wait, tilt, platform, menu) run no frame here; those that break run
	/// exactly one Engine.Frame at the end.
	/// </summary>
	static void Command(string[] words, string line)
	{
		float x = 0f;
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				return;
			case "touch":
				// Any word but "right" touches the left quarter; with a width of 800 the touch
				// lands at x 600 for right and x 200 otherwise, at half the height.
				fingers.Add(Input.TouchDown(new Vector2(Screen.width * (words[1] == "right" ? 0.75f : 0.25f), Screen.height / 2f)));
				break;
			case "release":
				foreach (int finger in fingers) Input.TouchUp(finger);
				fingers.Clear();
				break;
			case "tilt":
				x = float.Parse(words[1], CultureInfo.InvariantCulture);
				Input.acceleration = new Vector3(x, 0f, 0f);
				return;
			case "click":
				// N counts only active objects with that name, in Engine.Objects order, from 0.
				int n = words.Length > 2 ? int.Parse(words[2]) : 0;
				GameObject target = Engine.Objects.Where(o => o.name == words[1] && o.activeInHierarchy).ElementAtOrDefault(n);
				if (target == null) throw new ArgumentException("no active object " + words[1] + " " + n);
				UICamera.Tap(target);
				break;
			case "answer":
				// "ok" presses an open message; "yes" gives YES and any other word gives NO on an
				// open dialog.
				if (words[1] == "ok" && AndroidMessage.Current != null) AndroidMessage.Current.Press();
				else if (words[1] != "ok" && AndroidDialog.Current != null) AndroidDialog.Current.Press(words[1] == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
				else throw new InvalidOperationException("no dialog is open");
				break;
			case "platform":
				// Any word other than "android" selects LinuxEditor.
				Application.platform = words[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxEditor;
				return;
			case "menu":
				// Substring(5) drops "menu" and the space after it from the trimmed line; a bare
				// "menu" throws, and that is reported by Main.
				if (!EditorApplication.ExecuteMenuItem(line.Substring(5).Trim())) throw new ArgumentException("no such menu item");
				return;
			default:
				throw new ArgumentException("commands: wait S, touch left|right, release, tilt X, click NAME [N], answer yes|no|ok, platform android|editor, menu PATH, quit");
		}
		Engine.Frame();
	}

	/// <summary>What the screen shows: the scene, the camera, and each active widget and button.</summary>
	static void Show()
	{
		Console.WriteLine("[" + Engine.SceneName + " t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s]"
			+ (Camera.main != null ? " camera fov " + Camera.main.fieldOfView.ToString("0.0", CultureInfo.InvariantCulture) : ""));
		// Only active objects that carry a widget or a button are listed; other objects show up
		// only in the clone summary below.
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			UIWidget widget = go.GetComponent<UIWidget>();
			UIButton button = go.GetComponent<UIButton>();
			if (widget == null && button == null) continue;
			string text = "  " + go.name + ":";
			if (widget is UILabel) text += " \"" + ((UILabel)widget).text + "\"";
			if (widget is UISprite) text += " fill " + ((UISprite)widget).fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
			if (widget is UITexture && ((UITexture)widget).mainTexture != null) text += " texture " + ((UITexture)widget).mainTexture.name;
			if (widget != null && widget.alpha < 1f) text += " alpha " + widget.alpha.ToString("0.00", CultureInfo.InvariantCulture);
			if (button != null) text += button.isEnabled ? " [button]" : " [button disabled]";
			Console.WriteLine(text);
		}
		// Active "(Clone)" objects without a widget are grouped by name; for a Player-tagged group
		// only the first object's x is printed.
		var clones = Engine.Objects.Where(o => o.activeInHierarchy && o.name.EndsWith("(Clone)") && o.GetComponent<UIWidget>() == null).GroupBy(o => o.name);
		if (clones.Any()) Console.WriteLine("  on the road: " + string.Join(", ", clones.Select(g => g.Key + " x" + g.Count()
			+ (g.First().tag == "Player" ? " at x " + g.First().transform.position.x.ToString("0.0", CultureInfo.InvariantCulture) : ""))));
	}
}
