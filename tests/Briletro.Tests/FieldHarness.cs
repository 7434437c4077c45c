using System;
using System.IO;
using System.Threading;
using Briletro.GameServer;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro.Tests
{
	// What the field's tests share: the game server stand-in in process, a client connected to it,
	// a FieldMain started on a context, a frame of the field, and finding what is shown.
	static class FieldHarness
	{
		//! The game server stand-in on a free port with the test's replies (replies.json), started.
		public static StandInServer StartServer(string replies = "replies.json")
		{
			var settings = Path.Combine(Path.GetTempPath(), "briletro-gameserver-" + Guid.NewGuid().ToString("N") + ".json");
			File.WriteAllText(settings, "{ \"host\": \"127.0.0.1\", \"port\": 0, \"replies\": "
				+ System.Text.Json.JsonSerializer.Serialize(Path.Combine(AppContext.BaseDirectory, replies)) + " }");
			var server = new StandInServer(settings);
			File.Delete(settings);
			server.Start();
			return server;
		}

		//! Polls until done, ten seconds at most.
		public static void Poll(Func<bool> done)
		{
			var until = DateTime.UtcNow.AddSeconds(10);
			while (!done() && DateTime.UtcNow < until) Thread.Sleep(5);
		}

		//! A client (this one or a new one) connected to the server (or refused), polled until then.
		public static NetworkClient Connect(StandInServer server, NetworkClient client = null)
		{
			client = client ?? new NetworkClient();
			client.Connect("127.0.0.1:" + server.Port, NetworkProtocol.Tcp);
			Poll(() => { client.peer.Receive(); return !client.peer.IsConnect || client.peer.Connected; });
			return client;
		}

		//! A field started on this context and client (or none) on fresh sound, resources, canvases and UI manager.
		public static FieldMain NewField(FieldContext context, NetworkClient client)
		{
			SoundManager.Initialize();
			ResourceManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
			var field = new FieldMain(context);
			field.Start(client);
			return field;
		}

		//! NewField with the connecting icon, after one frame (the class's own frame where given).
		public static FieldMain StartField(FieldContext context, NetworkClient client, Action<FieldMain> frame = null)
		{
			FieldMain field = NewField(context, client);
			context.connectingIcon = new LegacyUIConnectingIcon(UICanvasManager.getInstance().getCanvas(0).canvasTransform);
			(frame ?? Frame)(field);
			return field;
		}

		//! A frame of the engine, the UI manager and the field.
		public static void Frame(FieldMain field)
		{
			EngineLoop.Frame();
			UIGlobal.uiManager.update();
			field.Update();
		}

		//! A frame, with what GameMain runs after the scene (the menus' animations, money window); the test's GameMain never starts.
		public static void FrameAndPostUpdate(FieldMain field)
		{
			Frame(field);
			var postUpdateables = (System.Collections.Generic.List<IPostUpdateable>)typeof(GameMain).GetField("_postUpdateables", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameMain.Instance);
			foreach (IPostUpdateable postUpdateable in postUpdateables.ToArray()) postUpdateable.PostUpdate();
		}

		//! Frames (the class's own frame where given) until done, 400 frames at most.
		public static void FrameUntil(FieldMain field, Func<bool> done, Action<FieldMain> frame = null)
		{
			for (int i = 0; i < 400 && !done(); i++) { (frame ?? Frame)(field); Thread.Sleep(5); }
		}

		//! Presses, releases and clicks the target as a tap does.
		public static void Click(GameObject target)
		{
			var data = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
			UnityEngine.EventSystems.ExecuteEvents.ExecuteHierarchy(target, data, UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
			UnityEngine.EventSystems.ExecuteEvents.ExecuteHierarchy(target, data, UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
			UnityEngine.EventSystems.ExecuteEvents.ExecuteHierarchy(target, data, UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
		}

		//! The button (0 or 1) of the popup window on screen.
		public static GameObject PopupButton(int index)
		{
			return System.Linq.Enumerable.First(System.Linq.Enumerable.SelectMany(EngineLoop.rootObjects, g => g.GetComponentsInChildren<Transform>()), t => t.name == "UIPopupWindow").Find("PopupButton" + index).gameObject;
		}

		//! The active object of this name.
		public static GameObject Find(string name)
		{
			foreach (GameObject root in EngineLoop.rootObjects)
				foreach (Transform t in root.GetComponentsInChildren<Transform>())
					if (t.gameObject.name == name && t.gameObject.activeInHierarchy)
						return t.gameObject;
			return null;
		}

		//! The shown text that holds this line.
		public static Text Shown(string line)
		{
			return System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.SelectMany(EngineLoop.rootObjects, r => r.GetComponentsInChildren<Text>()), t => Array.IndexOf(t.text.Split('\n'), line) >= 0 && t.gameObject.activeInHierarchy);
		}
	}
}
