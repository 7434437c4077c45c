// Stand-in for the engine's player program: what the engine does when the game is launched. It creates
// the entry GameObject with GameMain and runs frames through EngineLoop until the game quits or the frame
// count runs out, then quits the engine (OnApplicationQuit, every object destroyed). Frames run at the
// engine's pace, EngineLoop.frameStep apart.
//
//   UnityPlayer [--frames N] [--input SCRIPT]     (no --frames: until the game quits or Ctrl+C)
//
// The machine has no screen, so an input script stands in for the touch screen. Each line is
//   FRAME COMMAND [ARGUMENT]      (frames count from 1; '#' starts a comment)
// with the commands
//   click PATH   press and release on the GameObject at PATH ("Canvas/Window/Button"), delivered through
//                ExecuteEvents as the input module does (EngineLoop.Click); a name "Item[N]" in PATH is the
//                N-th (from 0) active one of its name
//   touch PATH   the same, plus a one-frame touch on Input at the object's screen point
//   tap X Y      a touch at a screen point, clicking the topmost UI object there (EngineLoop.ClickAt)
//   drag PATH DX DY   press on PATH, drag by DX DY screen pixels, release (EngineLoop.Drag)
//   hold PATH X Y DX DY FRAMES   press on PATH at the screen point X Y, drag by DX DY and keep the finger
//                there for FRAMES frames (this one the first), then release (EngineLoop.DragHold): the
//                field's touch panel (UICanvasRoot/UICanvas0/TouchPanel) takes a drag begun on the left
//                half of the screen (1280x720) as the leader's stick, full at 100 pixels (DX right, DY
//                up); a later press (click, tap, drag, hold) releases it first
//   key NAME     a KeyCode held for that frame (Input.GetKeyDown is true in it)
//   dump         after the frame: every active object with the texts it shows ([click]: takes a click;
//                a root object of the world off the origin: where it stands)
//   quit         Application.Quit()
// Input is delivered before its frame runs; a dump is printed after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;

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
			// Ctrl+C or a TERM signal quits as the game's own quit does: the frame ends, then the engine quits.
			using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, context => { context.Cancel = true; Application.Quit(); });
			using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; Application.Quit(); });
			int ran = Run(frames, script, Console.Out);
			Console.WriteLine("quit after " + ran + " frames, " + EngineLoop.exceptions.Count + " exceptions");
			return EngineLoop.exceptions.Count == 0 ? 0 : 1;
		}

		/// <summary>Starts GameMain and runs frames as the engine does; returns the number of frames run.</summary>
		public static int Run(int frames, List<ScriptLine> script, TextWriter output)
		{
			GameObject entry = new GameObject("GameMain");
			entry.AddComponent<Briletro.GameMain>();

			var heldKeys = new List<KeyCode>();
			int releaseFrame = 0;
			var clock = System.Diagnostics.Stopwatch.StartNew();
			int frame = 0;
			while (!EngineLoop.quitRequested && (frames < 0 || frame < frames))
			{
				frame++;
				bool dump = false;
				if (frame == releaseFrame) EngineLoop.PointerUp();
				foreach (ScriptLine line in script)
				{
					if (line.frame != frame) continue;
					switch (line.command)
					{
					case "click": Click(line.argument, false, frame, output); break;
					case "touch": Click(line.argument, true, frame, output); break;
					case "tap":
						string[] xy = line.argument.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
						var point = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
						Input.SimulateTouch(point);
						if (EngineLoop.ClickAt(point) == null) output.WriteLine("frame " + frame + ": nothing to tap at " + line.argument);
						break;
					case "drag":
						string[] pd = line.argument.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
						GameObject dragged = Find(string.Join(" ", pd, 0, pd.Length - 2), frame, output);
						if (dragged != null)
							EngineLoop.Drag(dragged, new Vector2(float.Parse(pd[pd.Length - 2], CultureInfo.InvariantCulture), float.Parse(pd[pd.Length - 1], CultureInfo.InvariantCulture)));
						break;
					case "hold":
						string[] ph = line.argument.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
						GameObject held = Find(string.Join(" ", ph, 0, ph.Length - 5), frame, output);
						float[] hv = new float[5];
						for (int i = 0; i < 5; i++) hv[i] = float.Parse(ph[ph.Length - 5 + i], CultureInfo.InvariantCulture);
						if (held != null)
						{
							EngineLoop.DragHold(held, new Vector2(hv[0], hv[1]), new Vector2(hv[2], hv[3]));
							releaseFrame = frame + (int)hv[4];
						}
						break;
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

				// Frames keep the engine's pace (EngineLoop.frameStep), so replies from the servers
				// arrive after as many frames as on a device.
				int wait = (int)(frame * EngineLoop.frameStep * 1000f - clock.ElapsedMilliseconds);
				if (wait > 0) Thread.Sleep(wait);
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

		static GameObject Find(string path, int frame, TextWriter output)
		{
			GameObject target = GameObject.Find(path) ?? FindActive(path);
			if (target == null) output.WriteLine("frame " + frame + ": no active object at " + path);
			return target;
		}

		/// <summary>
		/// The path walked through active objects only, where an inactive object of the same name comes
		/// first (a menu's side panel over the field's hidden one); null if none.
		/// </summary>
		static GameObject FindActive(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject root in EngineLoop.rootObjects)
			{
				if (root.name != names[0] || !root.activeInHierarchy) continue;
				Transform found = FindActive(root.transform, names, 1);
				if (found != null) return found.gameObject;
			}
			return null;
		}

		static Transform FindActive(Transform parent, string[] names, int index)
		{
			if (index == names.Length) return parent;
			string name = names[index];
			int nth = -1;
			int open = name.LastIndexOf('[');
			if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out nth)) name = name.Substring(0, open);
			bool indexed = nth >= 0;
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child.name != name || !child.gameObject.activeInHierarchy) continue;
				if (nth >= 0 && nth-- != 0) continue;
				Transform found = FindActive(child, names, index + 1);
				if (found != null || indexed) return found;
			}
			return null;
		}

		/// <summary>A press and release on one object, as the input module delivers it.</summary>
		static void Click(string path, bool touch, int frame, TextWriter output)
		{
			GameObject target = Find(path, frame, output);
			if (target == null) return;
			if (touch) Input.SimulateTouch(EngineLoop.ScreenPointOf(target));
			EngineLoop.Click(target);
		}

		/// <summary>Prints the active objects as a tree, each with the texts its components show.</summary>
		public static void Dump(int frame, TextWriter output)
		{
			output.WriteLine("--- frame " + frame + " ---");
			foreach (GameObject go in EngineLoop.rootObjects) DumpObject(go, 0, output);
		}

		static void DumpObject(GameObject go, int depth, TextWriter output)
		{
			if (!go.activeInHierarchy) return;
			string line = new string(' ', depth * 2) + go.name;
			if (go.GetComponent<UnityEngine.EventSystems.IPointerClickHandler>() != null) line += " [click]";
			foreach (Component c in go.GetComponents<Component>())
			{
				PropertyInfo text = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
				if (text != null && text.PropertyType == typeof(string) && text.CanRead)
				{
					string value = (string)text.GetValue(c);
					if (!string.IsNullOrEmpty(value)) line += "  \"" + value.Replace("\n", "\\n") + "\"";
				}
			}
			// A root object of the world (no UI) shows where it stands.
			if (depth == 0 && go.GetComponent<RectTransform>() == null && go.transform.position != Vector3.zero) line += " at " + go.transform.position;
			output.WriteLine(line);
			foreach (Transform child in go.transform) DumpObject(child.gameObject, depth + 1, output);
		}
	}
}
