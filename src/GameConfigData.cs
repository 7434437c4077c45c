using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Briletro
{
	/// <summary>
	/// Client settings: the game servers, the network version, the server language, the app id and
	/// the web pages. They are read from the settings file that ships with the game
	/// (Resources/GameConfig.json beside the program); no address is fixed in code.
	/// </summary>
	public partial class GameConfigData
	{
		public const string DefaultFileName = "Resources/GameConfig.json";

		private string appId = string.Empty;
		private int clientNetworkVersion;
		private int gameServerLanguage;
		private List<ServerDestination> gameServers = new List<ServerDestination>();
		private Dictionary<string, string> urls = new Dictionary<string, string>();
		private Random random = new Random();

		/// <summary>
		/// Reads the settings file shipped with the game.
		/// </summary>
		public GameConfigData() : this(Path.Combine(AppContext.BaseDirectory, DefaultFileName))
		{
		}

		public GameConfigData(string path)
		{
			using (var document = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
			{
				var root = document.RootElement;
				JsonElement value;
				if (root.TryGetProperty("appId", out value)) appId = value.GetString();
				if (root.TryGetProperty("clientNetworkVersion", out value)) clientNetworkVersion = value.GetInt32();
				if (root.TryGetProperty("gameServerLanguage", out value)) gameServerLanguage = value.GetInt32();
				if (root.TryGetProperty("gameServers", out value))
				{
					foreach (var server in value.EnumerateArray())
					{
						JsonElement field;
						var protocol = NetworkProtocol.Tcp;
						if (server.TryGetProperty("protocol", out field)) protocol = (NetworkProtocol)Enum.Parse(typeof(NetworkProtocol), field.GetString(), true);
						bool crcEnabled = server.TryGetProperty("crcEnabled", out field) && field.GetBoolean();
						int maximumTransferUnit = server.TryGetProperty("maximumTransferUnit", out field) ? field.GetInt32() : NetworkClient.DefaultMaximumTransferUnit;
						gameServers.Add(new ServerDestination(server.GetProperty("host").GetString(), protocol, crcEnabled, maximumTransferUnit));
					}
				}
				if (root.TryGetProperty("urls", out value))
				{
					foreach (var url in value.EnumerateObject())
					{
						urls[url.Name] = url.Value.GetString();
					}
				}
			}
		}

		/// <summary>
		/// One of the configured game servers, picked at random to spread the players.
		/// </summary>
		public ServerDestination GetGameServerForRandom()
		{
			return gameServers[random.Next(gameServers.Count)];
		}

		public int GetClientNetworkVersion()
		{
			return clientNetworkVersion;
		}

		/// <summary>
		/// True when the client's network version is version or later.
		/// </summary>
		public bool IsNetworkVersionLater(int version)
		{
			return clientNetworkVersion >= version;
		}

		/// <summary>
		/// Language to ask the game server for (a ShopLanguageEnum value); 0 when not set.
		/// </summary>
		public int GetGameServerLanguage()
		{
			return gameServerLanguage;
		}

		public string GetAppId()
		{
			return appId;
		}

		public string GetAuthQuestionUrl() { return GetUrl("authQuestion"); }
		public string GetContactUrl() { return GetUrl("contact"); }
		public string GetCourseInfoURL(int informationId) { return string.Format(GetUrl("courseInfo"), informationId); }
		public string GetInGameSpecifiedCommercialTransactionsURL() { return GetUrl("inGameSpecifiedCommercialTransactions"); }
		public string GetInformtionDetailAppUrl(int informationId) { return string.Format(GetUrl("informationDetailApp"), informationId); }
		public string GetItemHelpURL(int itemId, string languageName) { return string.Format(GetUrl("itemHelp"), itemId, languageName); }
		public string GetMirrativStreamUrl() { return GetUrl("mirrativStream"); }
		public string GetMirrativWatchUrl() { return GetUrl("mirrativWatch"); }
		public string GetOfficialUrl() { return GetUrl("official"); }
		public string GetPrivacyPolicyUrl() { return GetUrl("privacyPolicy"); }
		public string GetTermsUrl() { return GetUrl("terms"); }
		public string GetWebShopLoginURL() { return GetUrl("webShopLogin"); }
		public string GetWebShopURL() { return GetUrl("webShop"); }

		/// <summary>
		/// A page missing from the settings file is an empty string.
		/// </summary>
		private string GetUrl(string name)
		{
			string url;
			return urls.TryGetValue(name, out url) ? url : string.Empty;
		}
	}
}

// start branch: the web API's address, which UrlConnectionFactory puts the API's name after.
namespace Briletro
{
	public partial class GameConfigData
	{
		public string GetWebApiURL() { return GetUrl("webApi"); }
	}
}
