using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Briletro
{
	//===============================================================
	//! HTTP通信の管理.
	//! Requests run in the background; Update hands finished ones back to their callbacks on
	//! the main thread; those done in the same frame go in the order they were started.
	//===============================================================
	public static class UrlConnectionManager
	{
		private static HttpClient _client;							//! 通信に使うクライアント.
		private static CancellationTokenSource _cancel;				//! 終了時に通信中のものを止める.
		private static List<UrlConnection> _connections;			//! 通信中の接続.

		//-----------------------------------------------------------
		// @name 初期化・終了.
		//-----------------------------------------------------------
		//! @brief 初期化.
		public static void Initialize()
		{
			_client = new HttpClient();
			_cancel = new CancellationTokenSource();
			_connections = new List<UrlConnection>();
		}

		//! @brief 終了.
		//! Requests still running are cancelled and their callbacks are not called.
		public static void Terminate()
		{
			_cancel.Cancel();
			_client.Dispose();
			_cancel.Dispose();
			_client = null;
			_cancel = null;
			_connections = null;
		}

		//! @brief 処理更新.
		public static void Update()
		{
			for (int i = 0; i < _connections.Count; )
			{
				UrlConnection connection = _connections[i];
				if (!connection.IsDone())
				{
					++i;
					continue;
				}
				_connections.RemoveAt(i);
				connection.Finish();
			}
		}

		//! @brief 通信開始.
		internal static Task<HttpResponseMessage> Send(UrlConnection connection, HttpRequestMessage request)
		{
			_connections.Add(connection);
			return _client.SendAsync(request, _cancel.Token);
		}
	}
}
