using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! Web APIへの接続の生成.
	//! A request goes to GameConfigData's web API URL with the API's name appended, and carries
	//! the signed-in account (auth_id, auth_token) as form fields.
	//===============================================================
	public static class UrlConnectionFactory
	{
		//! @brief Web APIへの接続を作る.
		//! @param api 呼び出すAPIの種類.
		//! @param auth 認証情報.
		//! @param gameConfigData 接続先の設定.
		public static UrlConnection Create(eWebAPIName api, Authenticate auth, GameConfigData gameConfigData)
		{
			UrlConnection connection = new UrlConnection(gameConfigData.GetWebApiURL() + api.ToString());
			AddAuthFields(connection.GetHttpBody(), auth);
			return connection;
		}

		//! @brief Webビューで開くページに送るPOSTデータ.
		//! The API's name is the page to go to.
		public static byte[] CreatePostData(eWebAPIName api, Authenticate auth, GameConfigData gameConfigData)
		{
			return CreatePostData(api.ToString(), auth);
		}

		//! @brief Webビューで開くページに送るPOSTデータ.
		//! @param transitionPage ログイン後に遷移するページ.
		public static byte[] CreatePostData(string transitionPage, Authenticate auth)
		{
			WWWForm form = new WWWForm();
			AddAuthFields(form, auth);
			form.AddField("transition_page", transitionPage);
			return form.data;
		}

		private static void AddAuthFields(WWWForm form, Authenticate auth)
		{
			form.AddField("auth_id", auth.GetAuthId());
			form.AddField("auth_token", auth.GetAuthToken());
		}
	}
}
