/*
 * Wraps a UrlConnection whose JSON response is decoded and handed to a callback. The caller first
 * assigns WebApiConnection. It then hooks the connection's finish and failure handlers with
 * ConnectingApi, for an object response, or ConnectingApiDataList, for an array response. Send
 * then starts the request and marks it as connecting, and only ResetConnectingApi clears that
 * mark.
 */
using System;
using System.Collections.Generic;

namespace Briletro
{
    // ジェネリック型を指定することでAPI叩いた結果、返ってくるResult付きデータを自動化できる実験
    public class ApiRequestBase<T> 
    {
        /// <summary>
        /// Must be set before ConnectingApi, ConnectingApiDataList or Send, because all three
        /// dereference it.
        /// </summary>
        public UrlConnection WebApiConnection = null;
        
        public ResultRequest OnResultRequest;
        public delegate void ResultRequest(T t);
        
        // 通信失敗時
        public FailedRequest OnFailedRequest;
        public delegate void FailedRequest();
        
        // エラー時にデータも取得できる
        public FailedRequestWithData OnFailedRequestWithData;
        public delegate void FailedRequestWithData( UrlConnection connection );

        public ApiRequestBase()
        {
        }
        
        public void Send()
        {
            // The flag is raised before Start, so IsConnecting already reads true when checked
            // right after Send.
            _IsConnecting = true;
            WebApiConnection.Start();
        }

        private bool _IsConnecting = false;
        public bool IsConnecting
        {
            get { return _IsConnecting; }
        }

        public void ResetConnectingApi()
        {
            _IsConnecting = false;
        }

        /// <summary>
        /// Assigns the handlers rather than adding to them, so calling this or
        /// ConnectingApiDataList again replaces the earlier pair.
        /// </summary>
        public void ConnectingApi( Action<Dictionary<string, object>> onAction )
        {
            // 失敗時
            WebApiConnection.didFailWithError = connection =>
            {
                if ( OnFailedRequest != null )
                {
                    OnFailedRequest();
                }
            };
			// 成功時
			WebApiConnection.connectionDidFinishLoading = connection =>
			{
				// The as cast yields null when the decoded value is not a string-keyed dictionary,
				// and onAction then receives null.
				var dict = JsonDecoder.Decode( connection.GetText() ) as Dictionary<string, object>;
                if ( onAction != null )
                {
                    onAction(dict);
                }
            };
        }

        /// <summary>
        /// Failures here go to OnFailedRequestWithData with the connection, not to OnFailedRequest.
        /// </summary>
        public void ConnectingApiDataList( Action<List<object>> onAction )
        {
            // 失敗時
            WebApiConnection.didFailWithError = connection =>
            {
                if ( OnFailedRequestWithData != null )
                {
                    OnFailedRequestWithData( connection );
                }
            };
            // 成功時
            WebApiConnection.connectionDidFinishLoading = connection =>
            {
                var list = JsonDecoder.Decode( connection.GetText() ) as List<object>;
                if ( onAction != null )
                {
                    onAction( list );
                }
            };
        }
    }
}
