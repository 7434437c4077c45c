/*
 * Sets up the push SDK. It creates a GameObject that lives across scene loads, adds an asbPushSDK
 * component to it, and on supported devices initializes the SDK with the auth id and a language
 * code, then calls FirstLaunch and Login. Terminate destroys that object.
 */
using System;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// push単位でインスタンスを作成して使用する
	/// </summary>
	public class PushTool
	{
		private asbPushSDK	_asbPush;

		public PushTool()
		{
			return;
		}

		/// <summary>
		/// Does nothing; the overload with arguments does the setup.
		/// </summary>
		public void Initialize()
		{
			return;
		}

		public void Initialize(Authenticate authenticate, GameConfigData gameConfigData, Language lang)
		{
			//pushインスタンス生成
			GameObject	pushGameObject = new GameObject("AsbPush");
			// The object survives scene loads, so only Terminate removes it.
			GameObject.DontDestroyOnLoad(pushGameObject);
			this._asbPush	= pushGameObject.AddComponent<asbPushSDK>();

			// The component already exists at this point, so IsReady returns true even when this
			// early return skips initialize and Login.
			if (DeviceInfo.GetAPILevel() < 16)
			{//AndroidVerが4.1未満の場合は処理を行わない
				return;
			}

			//起動処理
			string	userID		= authenticate.GetAuthId();
			int		langCode	= GetLangCode(lang);

			this._asbPush.initialize(
				9,					//アプリタイプ　9：ゲーム
				userID,				//ユーザーID
				langCode,			//言語
				2,					//通知音　2：通常の音を鳴らす
				false, 				//認証状態
				false				//起動時の広告ダイレクト表示 0：表示しない（通常）
			);

			// Both calls follow initialize.
			this._asbPush.FirstLaunch();
			this._asbPush.Login();
		}

		public void Terminate()
		{
			if (this._asbPush != null)
			{
				UnityEngine.Object.DestroyImmediate(this._asbPush.gameObject);
				this._asbPush	= null;
			}
		}

		public bool IsReady()
		{
			return this._asbPush != null;
		}

		public void LatestPurchase()
		{
			// Needs the setup overload to have run first; _asbPush is not null-checked here.
			this._asbPush.Purchase();//アプリ起動毎に設定を行う
		}

		/// <summary>
		/// Any language not listed falls back to 2, the same value English gets.
		/// </summary>
		private int GetLangCode(Language lang)
		{
			switch(lang)
			{
				case Language.Japanese:
					return 1;

				case Language.English:
					return 2;

				case Language.Korean:
					return 3;

				case Language.ChineseTraditional:
					return 4;

				case Language.ChineseSimplified:
					return 5;

				case Language.French:
					return 6;

				case Language.German:
					return 7;

				case Language.Russian:
					return 8;

				case Language.Portuguese:
					return 9;

				case Language.Spanish:
					return 10;

				case Language.Thai:
					return 11;

				case Language.Indonesian:
					return 12;

			}
			return 2;
		}
	}
}
