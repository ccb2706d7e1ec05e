/*
 * Runs the game from text commands: Start loads the first scene and points Server at a file URI
 * for application.json under the application's base directory, then Run parses one line, acts
 * through Engine and returns what to print. Show lists active text meshes, then the tappable
 * names.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: starts the game on its first scene with Server pointed at the stand-in JSON in
/// stubs/adserver, then carries out one command at a time.
/// </summary>
public static class Host
{
	public static void Start()
	{
		Scenes.Start();
		string json = Path.Combine(AppContext.BaseDirectory, "adserver", "application.json");
		Server.instance.url = new Uri(json).AbsoluteUri;
	}

	/// <summary>tap &lt;name&gt;, escape, wait &lt;seconds&gt; or show; returns what it prints.</summary>
	public static string Run(string line)
	{
		// At most two parts, so the argument keeps inner spaces: "tap Spin Btn" targets "Spin
		// Btn".
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		string argument = words.Length > 1 ? words[1].Trim() : "";
		float seconds;
		if (command == "tap" && argument != "")
		{
			GameObject target = Engine.Objects.FirstOrDefault(o => o.name == argument && o.activeInHierarchy);
			if (target == null) return "no object named " + argument + " is showing";
			Engine.Tap(Camera.main.WorldToScreenPoint(target.transform.position));
			return "";
		}
		if (command == "escape" && argument == "")
		{
			Engine.PressEscape();
			return "";
		}
		// Invariant culture makes "0.5" parse in every locale; negative or unparsable waits fall
		// through to unknown command.
		if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
		{
			Engine.Wait(seconds);
			return "";
		}
		if (command == "show" && argument == "") return Show();
		return "unknown command: " + line;
	}

	static string Show()
	{
		StringBuilder shown = new StringBuilder();
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			tk2dTextMesh text = o.GetComponent<tk2dTextMesh>();
			if (text != null) shown.AppendLine(o.name + ": " + text.text.Replace("\n", " "));
		}
		shown.Append("tap:");
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider>() != null))
		{
			RaycastHit hit;
			// An object counts as tappable only if the ray hits its own collider first, so covered
			// objects are left out.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(o.transform.position)), out hit) && hit.collider.gameObject == o)
				shown.Append(" " + o.name);
		}
		return shown.ToString();
	}
}
