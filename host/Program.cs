/*
 * Drives the game from standard input. It gives the scene builder to the engine, builds level 0,
 * then reads one command per line and runs it, and each command that acts is followed by one
 * engine frame. Objects are named by name or by a parent/child path, which Find matches against
 * every scene object. A failing command prints an error and the loop goes on; end of input or quit
 * saves PlayerPrefs and ends.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: builds scene 0 (and the level Application.LoadLevel asks for), runs frames
/// and takes one command a line from standard input.
/// </summary>
static class Program
{
	const string Usage = "commands: click NAME, press NAME, release NAME, touch, frames N, show NAME, prefs, quit";

	static void Main()
	{
		// Gives PLAYER_PREFS_FILE a default only when the environment leaves it unset, so a value
		// set beforehand wins.
		if (Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") == null)
			Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", "playerprefs.json");
		// Registered before the first build, so a later level load goes through Scenes.Build as
		// well.
		Engine.sceneBuilder = Scenes.Build;
		Scenes.Build(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Splits off the first word only: "show stage3/stageLabel" gives the command show and
			// the arg stage3/stageLabel, and a bare word gets an empty arg.
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				if (!Run(words[0], arg))
					break;
			}
			catch (Exception e)
			{
				// Unwraps reflection wrappers, so the message printed is the one the script itself
				// threw.
				while (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				// The top method of the thrown stack decides the form. An error raised in Program
				// is a usage error and prints only its message. One raised in a game script also
				// gets its exception type and the script method it came from.
				MethodBase at = new StackTrace(e).GetFrames().Select(f => f.GetMethod()).FirstOrDefault(m => m != null);
				Console.WriteLine("error: " + (at != null && at.DeclaringType == typeof(Program) ? e.Message
					: e.GetType().Name + ": " + e.Message + (at == null ? "" : " (at " + at.DeclaringType + "." + at.Name + ")")));
			}
		}
		// Reached on quit or at end of input; prefs are saved once here.
		PlayerPrefs.Save();
	}

	/// <summary>Runs one command; a command that acts runs one frame after it.</summary>
	static bool Run(string command, string arg)
	{
		switch (command)
		{
		// click, press, release and touch break out of the switch to the single Engine.Frame
		// below; frames, show, prefs and quit return before it.
		case "click":
			Find(arg, false)[0].SendMessage("OnClick");
			break;
		case "press":
		case "release":
			// Both commands send the same message, with true for press and false for release.
			Find(arg, false)[0].SendMessage("OnPress", command == "press");
			break;
		case "touch":
			Input.touches.Add(new Touch { phase = TouchPhase.Ended });
			break;
		case "frames":
			int n;
			if (!int.TryParse(arg, out n) || n < 0)
				throw new ArgumentException("frames takes a count, e.g. frames 60");
			Engine.Frames(n);
			return true;
		case "show":
			foreach (GameObject go in Find(arg, true))
				Show(go);
			return true;
		case "prefs":
			foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key))
				Console.WriteLine(p.Key + "=" + p.Value);
			return true;
		case "quit":
			return false;
		default:
			throw new ArgumentException((command == "" ? "empty command" : "unknown command " + command) + "; " + Usage);
		}
		Engine.Frame();
		return true;
	}

	/// <summary>The objects named NAME, or at the end of the path parent/child: one, unless many may.</summary>
	static GameObject[] Find(string path, bool many)
	{
		string[] names = path.Split('/');
		// The last path segment is matched against each object's own name, and the earlier
		// segments against its ancestors.
		GameObject[] found = Engine.Objects.Where(go => Matches(go.transform, names, names.Length - 1)).ToArray();
		// Exactly one match is required unless many is set: show accepts several, while click,
		// press and release need one.
		if (found.Length == 1 || found.Length > 1 && many)
			return found;
		throw new ArgumentException(path == "" ? "NAME missing" : found.Length == 0 ? "no object named " + path
			: path + " names " + found.Length + " objects; give its path parent/child");
	}

	static bool Matches(Transform t, string[] names, int i)
	{
		// Walks from the last name up the parent chain. The first name need not be a root, so a/b
		// matches any b whose parent is named a.
		return t != null && t.name == names[i] && (i == 0 || Matches(t.parent, names, i - 1));
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + " active=" + go.active + " activeInHierarchy=" + go.activeInHierarchy
			+ " position=" + go.transform.position + " localPosition=" + go.transform.localPosition);
		Widgets(go.transform, "  ");
	}

	/// <summary>One line an object of the subtree: inactive ones marked, then each widget's looks.</summary>
	static void Widgets(Transform t, string indent)
	{
		string text = indent + t.name + (t.gameObject.active ? "" : " (inactive)");
		foreach (UIWidget w in t.gameObject.GetComponents<UIWidget>())
			text += " | " + w.GetType().Name + (w is UILabel ? " text=\"" + ((UILabel)w).text + "\"" : "")
				+ (w is UISprite ? " spriteName=" + ((UISprite)w).spriteName : "") + " alpha=" + w.alpha + " color=" + w.color;
		Console.WriteLine(text);
		// Each level of children is indented two more spaces.
		for (int i = 0; i < t.childCount; i++)
			Widgets(t.GetChild(i), indent + "  ");
	}
}
