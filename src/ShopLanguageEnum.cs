namespace Briletro
{
	/// <summary>
	/// Language the game server uses for the player (LoginReq2), from
	/// GameConfigData.GetGameServerLanguage; 0 is "not set". The files name no value.
	/// </summary>
	public enum ShopLanguageEnum
	{
	}
}
