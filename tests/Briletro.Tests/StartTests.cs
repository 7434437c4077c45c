using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// Program start (GameMain on the player loop, the rules of Hardware) and the web API under it.
	[Collection("Engine")]
	public class StartTests
	{
		static void PumpUntil(Func<bool> done)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.ElapsedMilliseconds < 10000)
			{
				UrlConnectionManager.Update();
				Thread.Sleep(10);
			}
		}

		class Probe : IPostUpdateable, IBehaviourLateUpdateable
		{
			public List<string> log = new List<string>();
			public void PostUpdate() => log.Add("post" + Time.frameCount);
			public void BehaviourLateUpdate() => log.Add("late" + Time.frameCount);
		}

		[Fact]
		public void GameMainRunsItsUpdatablesEachFrameAndTerminatesHardwareOnQuit()
		{
			EngineLoop.Reset();
			// GameMain.Instance stays null for the rest of the process once a GameMain is destroyed
			// (SingletonBehaviour), as by an earlier test's quit, so the component is used directly.
			GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
			var probe = new Probe();
			main.AddPostUpdatable(probe);
			main.AddBehaviourLateUpdateable(probe);

			EngineLoop.Frame();
			EngineLoop.Frame();
			Assert.Same(main, Hardware.GetEntryPoint());
			main.RemovePostUpdatable(probe);
			main.RemoveBehaviourLateUpdateable(probe);
			EngineLoop.Frame();
			Assert.Equal(new[] { "post1", "late1", "post2", "late2" }, probe.log);

			// Hardware.Terminate stops the input manager, which turns the gyro off.
			InputManager.SetGyroEnabled(true);
			EngineLoop.Quit();
			Assert.False(Input.gyro.enabled);
			Assert.Empty(EngineLoop.exceptions);
		}

		[Fact]
		public void PadEnterAndCancelFollowTheButtonMeaning()
		{
			Hardware.SetPadButtonEnter(PadButtonMeaning.CrossIsEnter);
			Assert.Equal((PadButton.Cross, PadButton.Circle), (Hardware.GetPadButtonEnter(), Hardware.GetPadButtonCancel()));
			Hardware.SetPadButtonEnter(PadButtonMeaning.CircleIsEnter);
			Assert.Equal((PadButton.Circle, PadButton.Cross), (Hardware.GetPadButtonEnter(), Hardware.GetPadButtonCancel()));
		}

		[Fact]
		public void OrientationWithResolutionCapsTheScaleAndTurnsTheLongSide()
		{
			Screen.SetResolution(1920, 1080, true);
			Hardware.Resize();

			Hardware.SetScreenOrientationWithResolution(ScreenOrientation.Portrait, 720);
			Assert.Equal((ScreenOrientation.Portrait, 720, 1280), (Screen.orientation, Screen.width, Screen.height));
			Assert.False(Hardware.IsLandscape());

			// A larger height never raises the resolution above the size Resize read.
			Hardware.SetScreenOrientationWithResolution(ScreenOrientation.LandscapeLeft, 4000);
			Assert.Equal((ScreenOrientation.LandscapeLeft, 1920, 1080), (Screen.orientation, Screen.width, Screen.height));
			Assert.True(Hardware.IsLandscape());

			Screen.SetResolution(1280, 720, true);
			Hardware.Resize();
		}

		[Fact]
		public void WebApiRequestDeliversTheReplyOrTheFailure()
		{
			using (var server = new WebServer.WebApiServer())
			{
				server.Start();
				UrlConnectionManager.Initialize();
				// The game's settings point at the stand-in's port.
				string api = new GameConfigData().GetWebApiURL();

				var request = new ApiRequestBase<object>();
				request.WebApiConnection = new UrlConnection(api + eWebAPIName.getDisplayAgeVerification);
				Dictionary<string, object> reply = null;
				request.ConnectingApi(dict => reply = dict);
				request.Send();
				PumpUntil(() => reply != null);
				Assert.True(reply.GetBool("is_display_age_verification"));

				// An API the server does not know answers 404: only the failure callback runs.
				var failing = new ApiRequestBase<object>();
				failing.WebApiConnection = new UrlConnection(api + eWebAPIName.shopOutlineSpecifiedCommercialTransactions);
				UrlConnection failed = null;
				bool finished = false;
				failing.ConnectingApiDataList(list => finished = true);
				failing.OnFailedRequestWithData = connection => failed = connection;
				failing.Send();
				PumpUntil(() => failed != null);
				Assert.Equal(404, failed.GetStatusCode());
				Assert.False(finished);

				UrlConnectionManager.Terminate();
			}
		}
	}
}
