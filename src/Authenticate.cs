/*
 * Wraps a GarnorexAuthObject component for the game. Initialize attaches the component to the
 * entry point's game object and sets the language and site URLs, and the other methods forward to
 * it. Login, token refresh and the account menu are asynchronous: call Login, RefreshToken or
 * ShowGarnorexAccountMenu, then poll IsLoginDone, IsRefreshTokenDone or IsCloseGarnorexAccountMenu
 * each frame. Once login is done, read the result code, ID and token. The forwarding methods use
 * the component without a null check, so Initialize must run first and none may run after
 * Terminate. Platform and auth method are reported as Android whatever the state.
 */
using System;
using UnityEngine;

namespace Briletro
{
  public class Authenticate
  {
    private GarnorexAuthObject _garnorexAuth;

    public string gameServerAuthId = string.Empty;

    public Authenticate()
    {
    }

    /// <summary>
    /// Adds a new component on every call, so calling it twice leaves two components on the entry
    /// point, and only the latest one is referenced.
    /// </summary>
    public void Initialize(GameConfigData gameConfigData, Language lang)
    {
      GameObject entryPoint = Hardware.GetEntryPoint().gameObject;
      this._garnorexAuth = entryPoint.AddComponent<GarnorexAuthObject>();
      string langCode = this.GetLangCode(lang);
      this._garnorexAuth.Initialize(langCode, gameConfigData.GetAuthQuestionUrl());
      this._garnorexAuth.SetOfficialSiteUrl(gameConfigData.GetOfficialUrl());
      this._garnorexAuth.SetContactSiteUrl(gameConfigData.GetContactUrl());
    }

    /// <summary>
    /// False before Initialize and after Terminate; it does not wait for any login.
    /// </summary>
    public bool IsReady()
    {
      if (this._garnorexAuth == null)
      {
        return false;
      }
      return this._garnorexAuth != null;
    }

    /// <summary>
    /// Destroys the component and clears the reference, so IsReady turns false and a second
    /// Terminate does nothing.
    /// </summary>
    public void Terminate()
    {
      if (this._garnorexAuth != null)
      {
        UnityEngine.Object.Destroy(this._garnorexAuth);
        this._garnorexAuth = null;
      }
    }

    /// <summary>
    /// Starts login and returns at once; the outcome arrives later through the component's
    /// callback.
    /// </summary>
    public void Login()
    {
      this._garnorexAuth.Login();
    }

    public bool IsLoginDone()
    {
      return this._garnorexAuth.IsLoginDone();
    }

    public GarnorexAuthResultCode GetAuthResultCode()
    {
      return this._garnorexAuth.GetResultCode();
    }

    public string GetAuthId()
    {
      return this._garnorexAuth.GetGarnorexId();
    }

    public string GetAuthToken()
    {
      return this._garnorexAuth.GetGarnorexToken();
    }

    public AuthMethod GetAuthMethod()
    {
      return AuthMethod.GarnorexAuthAndroid;
    }

    public void CheckToken()
    {
      this._garnorexAuth.CheckToken();
    }

    public void RefreshToken()
    {
      this._garnorexAuth.RefreshToken();
    }

    public bool IsRefreshTokenDone()
    {
      return this._garnorexAuth.IsRefreshTokenDone();
    }

    public DateTime GetDate()
    {
      return DateTime.UtcNow;
    }

    public void ShowGarnorexAccountMenu()
    {
      this._garnorexAuth.ShowGarnorexAccountMenu();
    }

    public bool IsCloseGarnorexAccountMenu()
    {
      return this._garnorexAuth.IsCloseGarnorexAccountMenu();
    }

    /// <summary>
    /// Maps the reported authentication type to an origin. A "master" type gives None, as an
    /// unrecognised one does. Example: "ios" gives iOS, "master" gives None.
    /// </summary>
    public GarnorexAuthOrigin GetGarnorexAuthOrigin()
    {
      GarnorexAuthType garnorexAuthType = this.GetGarnorexAuthType();
      if (garnorexAuthType == GarnorexAuthType.Android)
      {
        return GarnorexAuthOrigin.Android;
      }
      if (garnorexAuthType != GarnorexAuthType.iOS)
      {
        return GarnorexAuthOrigin.None;
      }
      return GarnorexAuthOrigin.iOS;
    }

    public PlatformType GetPlatform()
    {
      return PlatformType.Android;
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so "Android" would give None.
    /// </summary>
    private GarnorexAuthType GetGarnorexAuthType()
    {
      string authenticationType = this._garnorexAuth.GetAuthenticationType();
      if (authenticationType == "android")
      {
        return GarnorexAuthType.Android;
      }
      if (authenticationType == "ios")
      {
        return GarnorexAuthType.iOS;
      }
      if (authenticationType != "master")
      {
        return GarnorexAuthType.None;
      }
      return GarnorexAuthType.Master;
    }

    private GarnorexAuthState GetGarnorexAuthState()
    {
      string authenticationState = this._garnorexAuth.GetAuthenticationState();
      if (authenticationState == "Mobile")
      {
        return GarnorexAuthState.Mobile;
      }
      if (authenticationState == "GarnorexAccount")
      {
        return GarnorexAuthState.GarnorexAccount;
      }
      if (authenticationState != "Facebook")
      {
        return GarnorexAuthState.None;
      }
      return GarnorexAuthState.Facebook;
    }

    /// <summary>
    /// Converts the game language to the code passed to the auth service at Initialize; any
    /// language without a case falls back to "en".
    /// </summary>
    private string GetLangCode(Language lang)
    {
      string str;
      switch (lang)
      {
        case Language.Japanese:
        {
          str = "ja";
          break;
        }
        case Language.English:
        {
          str = "en";
          break;
        }
        case Language.ChineseSimplified:
        {
          str = "zh-CN";
          break;
        }
        case Language.Korean:
        {
          str = "ko";
          break;
        }
        case Language.ChineseTraditional:
        {
          str = "zh-TW";
          break;
        }
        case Language.French:
        {
          str = "fr";
          break;
        }
        case Language.Spanish:
        {
          str = "es";
          break;
        }
        case Language.German:
        {
          str = "de";
          break;
        }
        case Language.Portuguese:
        {
          str = "pt";
          break;
        }
        case Language.Russian:
        {
          str = "ru";
          break;
        }
        case Language.Indonesian:
        {
          str = "id";
          break;
        }
        case Language.Thai:
        {
          str = "th";
          break;
        }
        default:
        {
          str = "en";
          break;
        }
      }
      return str;
    }
  }
}
