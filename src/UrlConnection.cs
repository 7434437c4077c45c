using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! HTTP通信1回分.
	//! Start sends the body as a form POST; UrlConnectionManager.Update, on the main thread,
	//! calls connectionDidFinishLoading for a 2xx reply and didFailWithError for any other
	//! status or when the server cannot be reached (status 0).
	//===============================================================
	public class UrlConnection
	{
		public Action<UrlConnection> didFailWithError;				//! 失敗時.
		public Action<UrlConnection> connectionDidFinishLoading;	//! 成功時.

		private string _url;										//! 接続先.
		private WWWForm _httpBody = new WWWForm();					//! 送信内容.
		private Dictionary<string, string> _headers = new Dictionary<string, string>();	//! 追加のヘッダ.
		private Task<HttpResponseMessage> _task;					//! 通信中の処理.
		private int _statusCode;									//! HTTPステータス.
		private string _text = string.Empty;						//! 受信内容.

		public UrlConnection(string url)
		{
			_url = url;
		}

		public string GetUrl()
		{
			return _url;
		}

		public WWWForm GetHttpBody()
		{
			return _httpBody;
		}

		public void SetHeader(string name, string value)
		{
			_headers[name] = value;
		}

		//! @brief 通信開始.
		public void Start()
		{
			var request = new HttpRequestMessage(HttpMethod.Post, _url);
			var content = new ByteArrayContent(_httpBody.data);
			// Content-Type goes on the content headers, because HttpClient keeps it apart from
			// request headers.
			content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			request.Content = content;
			// Only headers set before Start are sent.
			foreach (var header in _headers)
			{
				request.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			_task = UrlConnectionManager.Send(this, request);
		}

		public int GetStatusCode()
		{
			return _statusCode;
		}

		public string GetText()
		{
			return _text;
		}

		//! @brief 通信が終わっているか.
		internal bool IsDone()
		{
			return _task.IsCompleted;
		}

		//! @brief 結果を読んでコールバックを呼ぶ.
		internal void Finish()
		{
			bool success = false;
			// A faulted or canceled send (no server, timeout) has no response, so it reports
			// status 0 and empty text.
			if (_task.Status == TaskStatus.RanToCompletion)
			{
				// Disposing the response after the body is read releases it.
				using (HttpResponseMessage response = _task.Result)
				{
					_statusCode = (int)response.StatusCode;
					_text = response.Content.ReadAsStringAsync().Result;
					// Success means a 2xx status. Other statuses still keep their code and body
					// for didFailWithError to read.
					success = response.IsSuccessStatusCode;
				}
			}
			else
			{
				_statusCode = 0;
				_text = string.Empty;
			}

			if (success)
			{
				if (connectionDidFinishLoading != null)
				{
					connectionDidFinishLoading(this);
				}
			}
			else
			{
				if (didFailWithError != null)
				{
					didFailWithError(this);
				}
			}
		}
	}
}
