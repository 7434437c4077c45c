using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The characters present on the field, in the order they came in; the target menu walks them
	/// by index. RemoveCharacter takes one off the field and destroys its object.
	/// </summary>
	public class CharacterManager
	{
		private List<Character> _characters = new List<Character>();

		public int GetCharacterCount()
		{
			return _characters.Count;
		}

		public Character GetCharacterByIndex(int index)
		{
			return _characters[index];
		}

		public Character GetLeaderCharacter()
		{
			return _characters.Find(c => c.IsLeader);
		}

		public Character GetPartner()
		{
			return _characters.Find(c => c.IsPartner);
		}

		/// <summary>
		/// The character with this id (the character id of a user), or null when it is not here.
		/// </summary>
		public Character GetUserById(int characterId)
		{
			return _characters.Find(c => c.NetworkId == characterId);
		}

		public void RemoveCharacter(Character character)
		{
			if (character == null || !_characters.Remove(character))
			{
				return;
			}
			Object.Destroy(character.selfTransform.gameObject);
		}
	
		// ---- world helper ----

		public void AddCharacter(Character character)
		{
			_characters.Add(character);
		}

		/// <summary>
		/// One frame of every character's movement.
		/// </summary>
		public void Update(float deltaTime)
		{
			foreach (Character character in _characters.ToArray())
			{
				if (!Character.IsNullOrDestroy(character))
				{
					character.UpdateMove(deltaTime);
				}
			}
		}
	}
}
