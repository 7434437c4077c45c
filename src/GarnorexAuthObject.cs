/*
 * MonoBehaviour that forwards each request to the Android auth binding and records the results
 * that arrive later as string callbacks. Login, RefreshToken and ShowGarnorexAccountMenu clear a
 * done flag before calling the binding. The private On methods take a string and set that flag,
 * and for login also a result code, which the polling methods then return. The binding is given
 * this game object's name at Initialize.
 */
using UnityEngine;

namespace Briletro
{
  public class GarnorexAuthObject : MonoBehaviour
  {
    private bool _loginDone;

    private GarnorexAuthResultCode _resultCode;

    private bool _closeMenu;

    private bool _refreshTokenDone;

    public GarnorexAuthObject()
    {
    }

    /// <summary>
    /// Passes the language code, this game object's name, the question URL and a fixed "Auth/"
    /// string to the binding.
    /// </summary>
    public void Initialize(string langCode, string url)
    {
      com.garnorex.auth.GarnorexAuthBinding_Android.Initialize(langCode, base.name, url, "Auth/");
    }

    public void EnableIgnoreMaintecheck()
    {
      com.garnorex.auth.GarnorexAuthBinding_Android.EnableIgnoreMaintecheck();
    }

    public void SetOfficialSiteUrl(string offcialSiteUrl)
    {
      com.garnorex.auth.GarnorexAuthBinding_Android.SetOfficialSiteUrl(offcialSiteUrl);
    }

    public void SetContactSiteUrl(string contactSiteUrl)
    {
      com.garnorex.auth.GarnorexAuthBinding_Android.SetContactSiteUrl(contactSiteUrl);
    }

    public string GetGarnorexId()
    {
      return com.garnorex.auth.GarnorexAuthBinding_Android.GetGarnorexId();
    }

    public string GetGarnorexToken()
    {
      return com.garnorex.auth.GarnorexAuthBinding_Android.GetGarnorexToken();
    }

    /// <summary>
    /// Resets the done flag and presets Failed before starting. Polling then sees not-done until a
    /// callback arrives, and a result from an earlier login is never reported.
    /// </summary>
    public void Login()
    {
      this._loginDone = false;
      this._resultCode = GarnorexAuthResultCode.Failed;
      com.garnorex.auth.GarnorexAuthBinding_Android.Login();
    }

    public bool IsLoginDone()
    {
      return this._loginDone;
    }

    public GarnorexAuthResultCode GetResultCode()
    {
      return this._resultCode;
    }

    public void CheckToken()
    {
      com.garnorex.auth.GarnorexAuthBinding_Android.CheckToken();
    }

    /// <summary>
    /// Only the done flag is reset; whether the refresh succeeded is not recorded, since
    /// OnRefreshToken ignores its argument.
    /// </summary>
    public void RefreshToken()
    {
      this._refreshTokenDone = false;
      com.garnorex.auth.GarnorexAuthBinding_Android.RefreshToken();
    }

    public bool IsRefreshTokenDone()
    {
      return this._refreshTokenDone;
    }

    public void ShowGarnorexAccountMenu()
    {
      this._closeMenu = false;
      com.garnorex.auth.GarnorexAuthBinding_Android.ShowMenu();
    }

    /// <summary>
    /// Asks the binding to close the menu; IsCloseGarnorexAccountMenu turns true only when
    /// OnCloseMenu is later called.
    /// </summary>
    public void CloseGarnorexAccountMenu()
    {
      com.garnorex.auth.GarnorexAuthBinding_Android.ForceCloseMenu();
    }

    public bool IsCloseGarnorexAccountMenu()
    {
      return this._closeMenu;
    }

    public string GetAuthenticationType()
    {
      return com.garnorex.auth.GarnorexAuthBinding_Android.GetAuthenticationType();
    }

    public string GetAuthenticationState()
    {
      return com.garnorex.auth.GarnorexAuthBinding_Android.GetAuthenticationState();
    }

    /// <summary>
    /// Marks login done and maps the result string to a code by exact match. Any string not listed,
    /// including a different letter case, yields Failed. Example: "MAINTENANCE" gives Maintenance,
    /// "maintenance" gives Failed.
    /// </summary>
    private void OnAuthFinish(string result)
    {
      this._loginDone = true;
      if (result == "SUCCESS")
      {
        this._resultCode = GarnorexAuthResultCode.Success;
      }
      else if (result == "ERROR_NETWORK")
      {
        this._resultCode = GarnorexAuthResultCode.ErrorNetwork;
      }
      else if (result == "ERROR_CREATE")
      {
        this._resultCode = GarnorexAuthResultCode.ErrorCreate;
      }
      else if (result == "ERROR_GETPASSCODE")
      {
        this._resultCode = GarnorexAuthResultCode.ErrorGetPasscode;
      }
      else if (result == "ERROR_GARNOREX_ID")
      {
        this._resultCode = GarnorexAuthResultCode.ErrorGarnorexId;
      }
      else if (result == "ERROR_GARNOREX_TOKEN")
      {
        this._resultCode = GarnorexAuthResultCode.ErrorGarnorexToken;
      }
      else if (result == "MAINTENANCE")
      {
        this._resultCode = GarnorexAuthResultCode.Maintenance;
      }
      else if (result == "ERROR_CANT_FIND_GOOGLE_ACCOUNT")
      {
        this._resultCode = GarnorexAuthResultCode.ErrorCantFindGoogleAccount;
      }
      else if (result == "INTENT_ACCESS_PERMISSION")
      {
        this._resultCode = GarnorexAuthResultCode.IntentAccessPermission;
      }
      else if (result == "ERROR_PERMISSION_CANCELLED")
      {
        this._resultCode = GarnorexAuthResultCode.ErrorPermissionCancelled;
      }
      else if (result == "ERROR_NETWORK_OFFICIALSITE")
      {
        this._resultCode = GarnorexAuthResultCode.ErrorNetworkOfficialSite;
      }
      else
      {
        this._resultCode = GarnorexAuthResultCode.Failed;
      }
    }

    private void OnCheckToken(string isValid)
    {
    }

    private void OnRefreshToken(string isValid)
    {
      this._refreshTokenDone = true;
    }

    /// <summary>
    /// Also ends login, always with Success whatever the argument says.
    /// </summary>
    private void OnLoginFinish(string isSuccess)
    {
      this._loginDone = true;
      this._resultCode = GarnorexAuthResultCode.Success;
    }

    private void OnCloseMenu(string msg)
    {
      this._closeMenu = true;
    }

    /// <summary>
    /// Opening the official site ends a pending login with ErrorNetworkOfficialSite; every other
    /// info string is ignored.
    /// </summary>
    private void OnOtherEvent(string info)
    {
      if (info == "WebSiteOpened:official")
      {
        this._loginDone = true;
        this._resultCode = GarnorexAuthResultCode.ErrorNetworkOfficialSite;
      }
    }

    private void OnRegisterAccount(string isSuccess)
    {
    }

    private void OnResetPassword(string isSuccess)
    {
    }

    private void OnChangeMail(string isSuccess)
    {
    }
  }
}
