namespace Briletro
{
	/// <summary>
	/// The page the help menu opens on (TransitionHelpMenuMode), one per help entry of the system menu.
	/// </summary>
	public enum HelpType
	{
		Information,
		Help,
		Terms,
		PrivacyPolicy,
		Contact,
		Enquete,
		FAQ,
	}
}
