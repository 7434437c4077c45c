// Stand-in for the engine's player program: what the engine does when the game is launched. It creates
// the entry GameObject with GameMain and runs frames through EngineLoop until the game quits or the frame
// count runs out, then quits the engine (OnApplicationQuit, every object destroyed).
//
//   UnityPlayer [--frames N] [--input SCRIPT]
//
// The machine has no screen, so an input script stands in for the touch screen. Each line is
//   FRAME COMMAND [ARGUMENT]      (frames count from 1; '#' starts a comment)
// with the commands
//   click PATH   pointer down, up and click on the GameObject at PATH, through ExecuteEvents
//   touch PATH   the same, plus a one-frame touch on Input at the object's screen position
//   key NAME     a KeyCode held for that frame (Input.GetKeyDown is true in it)
//   dump         after the frame: every active object with the texts it shows
//   quit         Application.Quit()
// Input is delivered before its frame runs; a dump is printed after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityPlayer
{
	public static class Player
	{
		public static int Main(string[] args)
		{
			int frames = -1;
			string scriptPath = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--input" && i + 1 < args.Length) scriptPath = args[++i];
				else
				{
					Console.Error.WriteLine("usage: UnityPlayer [--frames N] [--input SCRIPT]");
					return 2;
				}
			}

			List<ScriptLine> script = scriptPath != null ? ReadScript(File.ReadAllLines(scriptPath)) : new List<ScriptLine>();
			int ran = Run(frames, script, Console.Out);
			Console.WriteLine("quit after " + ran + " frames");
			return 0;
		}

		/// <summary>Starts GameMain and runs frames as the engine does; returns the number of frames run.</summary>
		public static int Run(int frames, List<ScriptLine> script, TextWriter output)
		{
			GameObject entry = new GameObject("GameMain");
			entry.AddComponent<Briletro.GameMain>();

			var heldKeys = new List<KeyCode>();
			int frame = 0;
			while (!EngineLoop.quitRequested && (frames < 0 || frame < frames))
			{
				frame++;
				bool dump = false;
				foreach (ScriptLine line in script)
				{
					if (line.frame != frame) continue;
					switch (line.command)
					{
					case "click": Click(line.argument, false, output); break;
					case "touch": Click(line.argument, true, output); break;
					case "key":
						KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), line.argument, true);
						Input.SetKey(key, true);
						heldKeys.Add(key);
						break;
					case "dump": dump = true; break;
					case "quit": Application.Quit(); break;
					default: output.WriteLine("frame " + frame + ": unknown command " + line.command); break;
					}
				}

				EngineLoop.Frame();

				foreach (KeyCode key in heldKeys) Input.SetKey(key, false);
				heldKeys.Clear();
				if (dump) Dump(frame, output);
			}
			EngineLoop.Quit();
			return frame;
		}

		public struct ScriptLine
		{
			public int frame;
			public string command;
			public string argument;
		}

		public static List<ScriptLine> ReadScript(IEnumerable<string> lines)
		{
			var script = new List<ScriptLine>();
			foreach (string raw in lines)
			{
				int hash = raw.IndexOf('#');
				string text = (hash >= 0 ? raw.Substring(0, hash) : raw).Trim();
				if (text.Length == 0) continue;
				string[] parts = text.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
				script.Add(new ScriptLine
				{
					frame = int.Parse(parts[0], CultureInfo.InvariantCulture),
					command = parts.Length > 1 ? parts[1].ToLowerInvariant() : string.Empty,
					argument = parts.Length > 2 ? parts[2].Trim() : string.Empty,
				});
			}
			return script;
		}

		/// <summary>What the event system does for a press and release on one object.</summary>
		static void Click(string path, bool touch, TextWriter output)
		{
			GameObject target = GameObject.Find(path);
			if (target == null)
			{
				output.WriteLine("no active object at " + path);
				return;
			}
			if (touch)
			{
				Vector3 p = target.transform.position;
				Input.SimulateTouch(new Vector2(p.x, p.y));
			}
			var eventData = new PointerEventData(EventSystem.current);
			eventData.pointerPress = target;
			ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerDownHandler);
			ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerUpHandler);
			ExecuteEvents.ExecuteHierarchy(target, eventData, ExecuteEvents.pointerClickHandler);
		}

		/// <summary>Prints the active objects as a tree, each with the texts its components show.</summary>
		public static void Dump(int frame, TextWriter output)
		{
			output.WriteLine("--- frame " + frame + " ---");
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			{
				GameObject go = (GameObject)o;
				if (go.transform.parent == null) DumpObject(go, 0, output);
			}
		}

		static void DumpObject(GameObject go, int depth, TextWriter output)
		{
			if (!go.activeInHierarchy) return;
			string line = new string(' ', depth * 2) + go.name;
			foreach (Component c in go.GetComponents<Component>())
			{
				PropertyInfo text = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
				if (text != null && text.PropertyType == typeof(string) && text.CanRead)
				{
					string value = (string)text.GetValue(c);
					if (!string.IsNullOrEmpty(value)) line += "  \"" + value.Replace("\n", "\\n") + "\"";
				}
			}
			output.WriteLine(line);
			foreach (Transform child in go.transform) DumpObject(child.gameObject, depth + 1, output);
		}
	}
}
