/*
 * Wraps a UrlConnection so a caller can send a request and get its JSON reply decoded.
 * ConnectingApi or ConnectingApiDataList installs the finish and failure handlers on
 * WebApiConnection, and Send then starts the connection and marks it as connecting. ConnectingApi
 * expects a JSON object and reports failure through OnFailedRequest. ConnectingApiDataList expects
 * a JSON array and passes the failed connection to OnFailedRequestWithData. The connecting flag
 * stays set until ResetConnectingApi clears it.
 */
using System.Collections.Generic;

namespace Briletro{
	public class GoodsProductApiRequestBase {
		public UrlConnection WebApiConnection;

		public delegate void ResultRequest ( Briletro.WebShopProductData[] t );

		public delegate void FailedRequest();

		public delegate void FailedRequestWithData( UrlConnection connection );

		public ResultRequest OnResultRequest;

		public FailedRequest OnFailedRequest;
		
		public FailedRequestWithData OnFailedRequestWithData;

		public void Send(){
			isConnecting = true;
			WebApiConnection.Start ();
		}

		bool isConnecting = false;

		public bool IsConnecting{
			get{
				return isConnecting;
			}
		}

		public void ResetConnectingApi(){
			isConnecting = false;
		}

		public void ConnectingApi(System.Action<Dictionary<string,object>> onAction)
		{
			this.WebApiConnection.didFailWithError = delegate(UrlConnection connection)
			{
				if(OnFailedRequest != null)
				{
					OnFailedRequest();
				}
			};

			this.WebApiConnection.connectionDidFinishLoading = delegate(UrlConnection connection)
			{
				// The as-cast yields null when the reply is not a JSON object, and onAction still
				// receives that null.
				Dictionary<string,object> jsonData = JsonDecoder.Decode(connection.GetText()) as Dictionary<string,object>;
				if( onAction != null )
				{
					onAction(jsonData);
				}
			};
		}
		
		public void ConnectingApiDataList(System.Action<List<object>> onAction )
		{
			this.WebApiConnection.didFailWithError = delegate(UrlConnection connection)
			{
				if(OnFailedRequestWithData != null)
				{
					OnFailedRequestWithData(connection);
				}
			};
			
			this.WebApiConnection.connectionDidFinishLoading = delegate(UrlConnection connection)
			{
				// A reply that is not a JSON array becomes null here and is passed on as such.
				List<object> jsonData = JsonDecoder.Decode(connection.GetText()) as List<object>;
				if( onAction != null )
				{
					onAction(jsonData);
				}
			};
		}
	}
}
