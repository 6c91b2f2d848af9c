// The start: stands in for the engine's player. It loads a scene (a root "MainScript" carrying the scene's
// MainScript, or one MonoBehaviour by type name), runs the frame loop and takes commands, one a line, from
// standard input. Tests call the same public functions.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using com.dornetro.unityLibraries;
using UnityEngine;

public static class Player
{
	public const float FrameSeconds = 1f / 30f;

	/// <summary>Every error the game logged since the start.</summary>
	public static readonly List<string> errors = new List<string>();

	static Player()
	{
		UnityEngine.Debug.errorLogged += message => errors.Add(message);
	}

	public static void Load(string scene)
	{
		Play(() => {
			SceneGraph.LoadLevel(scene);
			SceneGraph.RunStarts();
			EndOfFrame();
		});
	}

	/// <summary>Runs the game's code as the player: server replies asked for meanwhile arrive at the end of the frame.</summary>
	static void Play(Action action)
	{
		SceneGraph.playing++;
		try
		{
			action();
		}
		finally
		{
			SceneGraph.playing--;
		}
	}

	/// <summary>End-of-frame work: destruction, then a scene change that the frame asked for.</summary>
	static void EndOfFrame()
	{
		SceneGraph.EndOfFrame();
		for (int i = 0; SceneGraph.pendingLevel != null && i < 10; i++)
		{
			SceneGraph.LoadLevel(SceneGraph.pendingLevel);
			SceneGraph.RunStarts();
			SceneGraph.EndOfFrame();
		}
	}

	public static void Wait(float seconds)
	{
		Wait(seconds, false);
	}

	/// <summary>
	/// Paced, the frames keep to the wall clock, as on a phone: the game also reads the real time
	/// (Utils.GetUnixTime), so farm growth, stamina and time away advance with it. Tests run unpaced.
	/// </summary>
	static void Wait(float seconds, bool paced)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; i < frames; i++)
		{
			Play(() => {
				SceneGraph.Frame(FrameSeconds);
				EndOfFrame();
			});
			int ahead = (int)((i + 1) * FrameSeconds * 1000 - clock.ElapsedMilliseconds);
			if (paced && ahead > 0) Thread.Sleep(ahead);
		}
	}

	public static bool Click(string path) { return Fire(path, LS.ClickEvent.Trigger.Click); }
	public static bool Press(string path) { return Fire(path, LS.ClickEvent.Trigger.Press); }
	public static bool Release(string path) { return Fire(path, LS.ClickEvent.Trigger.Release); }

	/// <summary>Fires the handler registered on the active object at path; false, with a message, where there is none.</summary>
	static bool Fire(string path, LS.ClickEvent.Trigger trigger)
	{
		GameObject go = Resolve(path);
		string problem = go == null ? "no object at " + path : !go.activeInHierarchy ? path + " is not active" : null;
		Action handler = problem == null ? LS.ClickEvent.HandlerOf(go, trigger) : null;
		if (problem == null && handler == null) problem = "no " + trigger.ToString().ToLower() + " handler on " + path;
		if (problem != null)
		{
			Console.WriteLine(problem);
			return false;
		}
		Play(() => {
			try
			{
				handler();
			}
			catch (Exception e)
			{
				// エンジンと同じく、例外はログに出して続ける
				UnityEngine.Debug.LogError(e);
			}
			EndOfFrame();
		});
		return true;
	}

	/// <summary>Typing into a text field: the label at path, which the field's UIInput writes, takes the text (like any object the code asks for, it comes into being).</summary>
	public static void Type(string path, string text)
	{
		int slash = path.IndexOf('/');
		GameObject root = GameObject.Find(slash < 0 ? path : path.Substring(0, slash));
		GameObject go = slash < 0 ? root : root.transform.Find(path.Substring(slash + 1)).gameObject;
		go.GetComponent<UILabel>().text = text;
	}

	/// <summary>The next OnGUI's GUI.Button with this text answers true.</summary>
	public static void Button(string text)
	{
		GUI.pressed = text;
		Wait(FrameSeconds);
	}

	public static void Pause()
	{
		SceneGraph.Broadcast("OnApplicationPause", true);
	}

	/// <summary>The object at a full path from the root, without creating anything; null where there is none.</summary>
	public static GameObject Resolve(string path)
	{
		string[] parts = path.Split('/');
		Transform current = null;
		foreach (GameObject root in SceneGraph.roots)
		{
			if (root.name == parts[0] && root.IsAlive) current = root.transform;
		}
		for (int i = 1; i < parts.Length && current != null; i++) current = current.FindDirectChild(parts[i]);
		return current == null ? null : current.gameObject;
	}

	/// <summary>The active objects under path (all roots without one), one a line, with label texts and sprite names.</summary>
	public static string Show(string path = null)
	{
		StringBuilder sb = new StringBuilder();
		if (string.IsNullOrEmpty(path))
		{
			foreach (GameObject root in SceneGraph.roots.ToArray()) Describe(root, root.name, sb);
			foreach (string text in GUI.drawn) sb.Append("GUI.Button \"").Append(text).Append("\"\n");
		}
		else
		{
			GameObject go = Resolve(path);
			if (go == null) sb.Append("no object at ").Append(path).Append('\n');
			else Describe(go, path, sb);
		}
		return sb.ToString();
	}

	static void Describe(GameObject go, string path, StringBuilder sb)
	{
		if (!go.activeSelf || go.destroyed) return;
		sb.Append(path);
		if (LS.ClickEvent.HandlerOf(go, LS.ClickEvent.Trigger.Click) != null || LS.ClickEvent.HandlerOf(go, LS.ClickEvent.Trigger.Press) != null) sb.Append(" [click]");
		foreach (Component c in go.components)
		{
			if (c is UILabel label) sb.Append(" label=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
			if (c is UISprite sprite && sprite.spriteName != "") sb.Append(" sprite=").Append(sprite.spriteName);
			if (c is UIWidget widget && !widget.enabled) sb.Append(" disabled");
		}
		sb.Append('\n');
		foreach (Transform child in go.transform.children.ToArray()) Describe(child.gameObject, path + "/" + child.name, sb);
	}

	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.WriteLine("usage: dotnet run --project Game.csproj -- SCENE   (then commands on stdin: click|press|release PATH, type PATH TEXT, button TEXT, wait SECONDS, show [PATH], pause, quit)");
			return 2;
		}
		Load(args[0]);
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (command)
			{
				case "click": Click(argument); break;
				case "press": Press(argument); break;
				case "release": Release(argument); break;
				case "button": Button(argument); break;
				case "type": Type(argument.Split(' ')[0], argument.Substring(argument.Split(' ')[0].Length).Trim()); break;
				case "wait": Wait(float.Parse(argument, CultureInfo.InvariantCulture), true); break;
				case "show": Console.Write(Show(argument)); break;
				case "pause": Pause(); break;
				case "quit": return 0;
				default: Console.WriteLine("unknown command: " + command); break;
			}
		}
		return 0;
	}
}
