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
