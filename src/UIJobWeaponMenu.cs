/*
 * Owns the panels, popups and web view of the job weapon menu and gives menu states one place to
 * create, reuse, enable and tear them down. Init must run before any panel member is used; it
 * builds the five panels on the shared canvas. The yes/no popup, the OK popup and the web view are
 * created on first request, then reused by resuming them with new content. Destroy releases
 * whatever exists and nulls the fields, so later requests create fresh objects. Enable changes fan
 * out to every panel and, when this menu's side panel is current, to the side panel as well.
 */
namespace Briletro
{
    public class UIJobWeaponMenu {

        JobWeaponMenuContext _context;

        UICanvas _uiCanvas;
        LegacyUICreator _uiCreator;

        /// <summary>
        /// The side panel is changed only when IsCurrentPanel reports this data as the current
        /// panel.
        /// </summary>
        public SidePanelData sidePanelData;

        public LegacyUIJobWeaponItemList jobWeaponList;
        public LegacyUIJobWeaponInfomation jobWeaponInfomation;
        public LegacyUIJobWeaponAbilityGroupItemList jobAbilityGroupList;
        public LegacyUIJobWeaponAbilityItemList jobAbilityList;
        public LegacyUIJobWeaponQuestList jobQuestList;
        /// <summary>
        /// Created on demand by CreateNoYesPopup and CreateOKPopup; JobWeaponStateReceive polls
        /// getResult on them, with -1 meaning no answer yet.
        /// </summary>
        public UIPopupWindow popupNoYes;
        public UIPopupWindow popupOK;
        public UIWebView webView;

        public UIJobWeaponMenu(UICanvas uiCanvas, LegacyUICreator uiCreator, JobWeaponMenuContext context)
        {
            _uiCanvas = uiCanvas;
            _uiCreator = uiCreator;
            _context = context;
        }
        public void SetSidePanelData(SidePanelData sidePanel)
        {
            sidePanelData = sidePanel;
        }

        /// <summary>
        /// Builds the panels only; the popups and web view stay null until first requested.
        /// </summary>
        public void Init()
        {
            jobWeaponList = new LegacyUIJobWeaponItemList(_uiCanvas, _uiCreator, _context);
            jobWeaponInfomation = new LegacyUIJobWeaponInfomation(_uiCanvas, _uiCreator, _context);
            jobAbilityList = new LegacyUIJobWeaponAbilityItemList(_uiCanvas, _uiCreator, _context);
            jobAbilityGroupList = new LegacyUIJobWeaponAbilityGroupItemList(_uiCanvas, _uiCreator, _context);
            jobQuestList = new LegacyUIJobWeaponQuestList(_uiCanvas, _uiCreator, _context);

        }

        public void Destroy()
        {

            // Each field is null-checked, so Destroy works before Init and when called twice;
            // popups and the web view go through setDestroyImmediately rather than Destroy.
            if (jobWeaponList != null)
            {
                jobWeaponList.Destroy();
                jobWeaponList = null;
            }

            if (jobWeaponInfomation != null)
            {
                jobWeaponInfomation.Destroy();
                jobWeaponInfomation = null;
            }

            if (jobAbilityList != null)
            {
                jobAbilityList.Destroy();
                jobAbilityList = null;
            }

            if (jobAbilityGroupList != null)
            {
                jobAbilityGroupList.Destroy();
                jobAbilityGroupList = null;
            }

            if (jobQuestList != null)
            {
                jobQuestList.Destroy();
                jobQuestList = null;
            }

            if (popupNoYes != null)
            {
                popupNoYes.setDestroyImmediately();
                popupNoYes = null;
            }

            if (popupOK != null)
            {
                popupOK.setDestroyImmediately();
                popupOK = null;
            }
            if (webView != null)
            {
                webView.setDestroyImmediately();
                webView = null;
            }
        }

        public void CreateNoYesPopup(string title, string message)
        {
            if (popupNoYes == null)
            {
                // The first use creates the popup with button labels from the common message table
                // and registers it with the UI manager.
                popupNoYes = UIPopupWindow.createNewPopupWindowWithNoYes(title, message, _context.messageResource.commonMessage.GetMessage(103), _context.messageResource.commonMessage.GetMessage(102));
                popupNoYes.setEnableAlertBack(true);
                UIGlobal.uiManager.instantiateAndAdd(popupNoYes);
            }
            else
            {
                // On reuse, the popup suspended by its caller after its last answer gets new text,
                // moves back to its default position and is resumed.
                popupNoYes.setTitle(title);
                popupNoYes.setText(message);
                popupNoYes.setDefaultPosition();
                popupNoYes.resume();
            }
        }

        public void CreateOKPopup(string title, string message)
        {
            if (popupOK == null)
            {
                // Follows the same create-or-reuse pattern as CreateNoYesPopup, with a single
                // button label.
                popupOK = UIPopupWindow.createNewPopupWindowWithOK(title, message, _context.messageResource.commonMessage.GetMessage(101));
                popupOK.setEnableAlertBack(true);
                UIGlobal.uiManager.instantiateAndAdd(popupOK);
            }
            else
            {
                popupOK.setTitle(title);
                popupOK.setText(message);
                popupOK.setDefaultPosition();
                popupOK.resume();
            }
        }

        public void CreateWebView(string url)
        {
            if (webView == null)
            {
                // The view is created on its own canvas and made visible once; later requests
                // resume the existing view.
                webView = new UIWebView(UICanvasManager.getInstance().getCanvas(25));
                webView.setVisible(true);
                UIGlobal.uiManager.instantiateAndAdd(webView);
            }
            else
            {
                webView.resume();
            }
            // The URL is loaded on both paths, so a reused view shows the new page.
            webView.loadURL(url);
        }

        // 有効化・無効化 イベントをまとめて配信
        public void TotalizedEnableStatedChanged(bool b)
        {
            // Every panel is called without a null check, so Init must have run first.
            jobWeaponList.SetEnableControl(b);
            jobWeaponInfomation.SetEnableControl(b);
            jobAbilityList.SetEnableControl(b);
            jobAbilityGroupList.SetEnableControl(b);
            jobQuestList.SetEnableControl(b);
            SetEnableControlSidePanel(b);
        }

        private void SetEnableControlSidePanel(bool b)
        {
            // Unlike SetEnableControlSidePanelWithColor, this forwards the full enable change to
            // the side panel.
            if (_context.fieldContext.uiField.uiImproveSidePanel.IsCurrentPanel(sidePanelData))
            {
                _context.fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(b);
            }
        }

        /// <summary>
        /// 表示のみ切り替え
        /// </summary>
        public void SetEnableControlSidePanelWithColor(bool b)
        {
            if (_context.fieldContext.uiField.uiImproveSidePanel.IsCurrentPanel(sidePanelData))
            {
                _context.fieldContext.uiField.uiImproveSidePanel.SetEnableControl(b);
            }
        }

        public void LocateObjects()
        {
            jobWeaponList.LocateObjects();
            jobWeaponInfomation.LocateObjects();
            jobAbilityList.LocateObjects();
            jobAbilityGroupList.LocateObjects();
            jobQuestList.LocateObjects();
        }

        public void OnPointerUpJobWeaponListForInfomation(UIJobWeaponItemData data)
        {
            // 情報
            if (data == null)
            {
                // A null entry closes the information panel instead of clearing its contents.
                jobWeaponInfomation.StartCloseAnimation();
            }
            else
            {
                jobWeaponInfomation.SetJobWeaponData(data);
                // The open animation starts only when the panel is closed, so tapping another item
                // while it is open just swaps the data.
                if (!jobWeaponInfomation.IsOpen())
                {
                    jobWeaponInfomation.StartOpenAnimation();
                }
            }
        }

        /// <summary>
        /// Returns true when none of the three panels is animating; the ability lists are not
        /// checked.
        /// </summary>
        public bool IsAnimationFinished()
        {
            if (!jobWeaponList.IsAnimation() && !jobWeaponInfomation.IsAnimation() && !jobQuestList.IsAnimation())
            {
                return true;
            }
            return false;
        }

        public void StartCloseAnimation()
        {
            // Closes the same three panels that IsAnimationFinished checks, so callers can poll it
            // to learn when closing is done.
            jobWeaponList.StartCloseAnimation();
            jobWeaponInfomation.StartCloseAnimation();
            jobQuestList.StartCloseAnimation();
        }
    }
}
