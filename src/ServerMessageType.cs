namespace Briletro
{
	/// <summary>
	/// Source of a banner notice in UIInformationMessage: the server's announcement, or one of the
	/// client's own notices (each of which keeps only its latest entry).
	/// </summary>
	public enum ServerMessageType
	{
		ServerSystem,
		ClientTutorial,
		ClientSystem,
		AssistantRequest,
		CasinoNumbersInformation,
	}
}
