/*
 * Drives the bond recruitment screen opened from the notice board. Show stores the shared UI
 * references, builds a network controller and registers this object with GameMain for
 * post-updates. On the first visit, when the confirm flag in save data is false, a help web view
 * is shown with other UI control disabled; closing it sets the flag and requests the affiliated
 * bonds, which later visits request directly. A successful response creates and shows the main
 * menu. Update and the screen and enable notifications go to whichever children exist, and Destroy
 * tears them down and clears active so IsFinished reports true.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 絆（きずな）紹介のメニュークラス.
	/// </summary>
	public class NoticeBoardRecruitBond : UIControllableObserverListner, IPostUpdateable, IScene
	{
        /** 絆（きずな）紹介の遊び方WebView組み込みのURL */
        private const string RECRUIT_BOND_HELP_URL = "/game_guide/detail/?game_guide_id=22&is_webview=1";

        private bool active = false;	// アクティブフラグ.
		private UICanvas canvas = null;				// ルートメニューのキャンバス.
		private UIManager uiManager = null;			// UIマネージャー.
		private UserData userData = null;			// ユーザーデータ.
		private LegacyUICreator uiCreator = null;		// 旧UIクリエーター.
		private FieldContext fieldContext = null;	// フィールドコンテキスト.
		private UIControllableObserver observer = null;		// ルートメニューのオブザーバー.
		private NoticeBoardMain noticeBoardMain = null;		// お知らせメイン.
        private NoticeBoardRecruitBondHelpView helpView = null;
        private NoticeBoardRecruitBondMenu recruitBondMenu = null;  // 絆（きずな）紹介メインメニュー.
        private RecruitBondNetworkController networkController = null;  // ネットワークコントローラー.
        
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public NoticeBoardRecruitBond() {}

		/// <summary>
		/// UIを表示.
		/// </summary>
		public void Show(UICanvas _canvas, UIManager _uiManager, UserData _userData, LegacyUICreator _uiCreator, FieldContext _fieldContext, UIControllableObserver _observer, NoticeBoardMain _noticeBoardMain)
		{
			// Ignores a second Show while open, so the stored references and the network
			// controller are not replaced mid-use; Destroy clears the flag so Show can run again.
			if (active) return;
			active = true;
			
			canvas = _canvas;
			uiManager = _uiManager;
			userData = _userData;
			uiCreator = _uiCreator;
			fieldContext = _fieldContext;
			observer = _observer;
			noticeBoardMain = _noticeBoardMain;

            // ネットワークが使われる為に、ネットワークコントローラーを作成.
            networkController = new RecruitBondNetworkController(_fieldContext, _uiManager, _observer);

			// Destroy removes this registration, so each Show should be paired with a Destroy.
			GameMain.Instance.AddPostUpdatable(this);

			// 「絆（きずな）紹介」メニューの初回起動かどうか.
			if( !GlobalData.saveData.configData.IsBondRecruitmentConfirm() ) {
                this.ShowHelp();
            } else {
                // Returning visits skip the help and request the affiliated bonds at once;
                // ResAffiliatedBond receives the result.
                this.networkController.ReqAffiliatedBond(this.ResAffiliatedBond);
            }
        }

        /// <summary>
        /// 外部から参照される形でのネットワークコントローラー取得.
        /// </summary>
        public RecruitBondNetworkController GetNetworkController()
        {
            // Null before Show and after Destroy.
            return networkController;
        }

        /// <summary>
        /// 「絆（きずな）紹介」メニューの遊び方説明文.
        /// </summary>
        void ShowHelp()
        {
            // 他のUIを操作出来なくする.
            observer.setEnableControl(false);

            // 遊び方説明文UI生成.
            if(null == this.helpView) {
                // OnHelpClose and Destroy null this field, so a fresh view is normally built for
                // each showing.
                this.helpView = new NoticeBoardRecruitBondHelpView();
            }

            // The help page address is the web shop base URL from game config with the fixed guide
            // path appended.
            string url = GlobalData.gameConfigData.GetWebShopURL() + RECRUIT_BOND_HELP_URL;
            this.helpView.Show(uiManager, fieldContext, url, this.OnHelpClose);
        }
        
        /// <summary>
        /// 遊び方説明文のメニュー終了用のコールバック.
        /// </summary>
        void OnHelpClose()
        {
            // Releasing the view here means a later ShowHelp builds a new one rather than reusing
            // a destroyed instance.
            if(this.helpView != null) {
                this.helpView.Destroy();
                this.helpView = null;
            }

            // 他のUIを操作出来るようにする.
            observer.setEnableControl(true);

            // 「絆（きずな）紹介」メニューの初回起動を登録.
            GlobalData.saveData.configData.SetBondRecruitmentConfirm(true);

            // The flag was saved just above, so even if this request fails the next Show skips the
            // help; both paths end in ResAffiliatedBond.
            this.networkController.ReqAffiliatedBond(this.ResAffiliatedBond);
        }

        void ResAffiliatedBond(bool _success)
        {
            // On failure nothing is shown and no retry is made here, so the screen stays without a
            // menu.
            if(_success) {
                this.ShowMenu();
            }
        }
        
        void ShowMenu()
        {
            // 絆（きずな）紹介メインメニュー生成
            if(null == this.recruitBondMenu) {
                // Created once and reused if a later response calls ShowMenu again; Destroy
                // releases it.
                this.recruitBondMenu = new NoticeBoardRecruitBondMenu( );
            }
            // The menu shares this object's network controller, and the web shop callback lets it
            // hand control back to the notice board.
            this.recruitBondMenu.Show(
                canvas, fieldContext.messageResource, uiManager, userData, uiCreator, observer, networkController, this.OnWebShopOpenEventDelegate);
        }

        void OnWebShopOpenEventDelegate(WebShopBootType _shopType)
        {
            // The flag is set before BackRootMenu so the notice board sees the web shop request
            // while returning to its root menu; the shop type argument is not used.
            noticeBoardMain.nextWebShop = true;
            noticeBoardMain.BackRootMenu();
        }

        /**
         * メッセージ取得.
         */
        private string GetMessage(int _id)
        {
            // Falls back to an empty string when the field context or its message resource is
            // missing, for example after Destroy has cleared fieldContext.
            string message = string.Empty;
            if(null != this.fieldContext && null != this.fieldContext.messageResource) {
                message = this.fieldContext.messageResource.fieldMessage.GetMessage(_id);
            }
            return message;
        }

        /// <summary>
        /// 絆（きずな）紹介を削除.
        /// </summary>
        public void Destroy()
		{
			// Unregistering first stops PostUpdate from being forwarded to children that are about
			// to be destroyed.
			GameMain.Instance.RemovePostUpdatable(this);

            if(null != this.helpView) {
                this.helpView.Destroy();
                this.helpView = null;
            }

            if(null != this.recruitBondMenu) {
                this.recruitBondMenu.Destroy();
                this.recruitBondMenu = null;
            }

            // The controller goes last, after the menu that was given a reference to it.
            if(null != this.networkController) {
                this.networkController.Destroy();
                this.networkController = null;
            }

            canvas = null;
			uiManager = null;
			userData = null;
			uiCreator = null;
			fieldContext = null;
			observer = null;

			// Clearing the flag makes IsFinished return true and lets Show run again.
			active = false;
		}
		
		/**
		 * 更新処理.
		 */
		public void Update()
		{
            // Each child is updated only while it exists, since the help view and the menu are
            // present only at their own stage.
            if(null != this.networkController) {
                this.networkController.Update();
            }

            if(null != helpView) {
                this.helpView.Update();
            }

            if(null != this.recruitBondMenu) {
                this.recruitBondMenu.Update();
            }
		}
		
		/**
		 * UI削除の終了判定.
		 * @return true 終了
		 */
		public bool IsFinished()
		{
			// True before the first Show and after Destroy.
			return !active;
		}
		
		/**
		 * 画面サイズが変わったか.
		 */
		public void CalledChangedScreenSize()
		{
            // Only the main menu reacts to screen size changes; before it exists the call does
            // nothing.
            if(null != this.recruitBondMenu) {
                this.recruitBondMenu.CalledChangedScreenSize();
            }
		}

        /**
         * オブザーバーが影響する子が許可するかが変わった.
         */
        public void TotalizedEnableStatedChanged(bool enable)
        {
            // Passed on to the menu only; the help view does not receive enable changes this way.
            if(null != this.recruitBondMenu) {
                this.recruitBondMenu.TotalizedEnableStatedChanged(enable);
            }
        }

        /**
         * 後更新処理.
         */
        public void PostUpdate()
		{
            // Only the menu takes part in post-updates.
            if(null != this.recruitBondMenu) {
                this.recruitBondMenu.PostUpdate();
            }
        }

		// 絆（きずな）反映時のイベント.
        private delegate void OnRecvBondMyListEventDelegate();
        
		// 更新処理.
		private delegate void UpdateEventDelegate();

    }
}
