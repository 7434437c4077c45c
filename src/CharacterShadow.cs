/*
 * Per-character handle that forwards removal and visibility to the shadow manager, which looks the
 * character up by NetworkId.
 */
namespace Briletro
{
	public class CharacterShadow
	{
		private Character _character;
		private CharacterShadowManager _shadowManager;

		public CharacterShadow(Character character, CharacterShadowManager shadowManager)
		{
			_character = character;
			_shadowManager = shadowManager;
		}

		public void Destroy()
		{
			_shadowManager.RemoveCharacter(_character);
		}

		public void SetVisible(bool b)
		{
			_shadowManager.SetVisible(_character, b);
		}
	}
}
