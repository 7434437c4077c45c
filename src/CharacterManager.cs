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
	
		/// <summary>
		/// A housing gimmick as a character, under id targetId, at position turned by angle
		/// (degrees), named from the display name messages.
		/// </summary>
		public Character AddHousingGimmick(int targetId, Vector3 position, Vector3 angle, MapGimmickData gimmickData, FieldMessageResource messageResource)
		{
			string name = messageResource != null && messageResource.displayNameMessage != null ? messageResource.displayNameMessage.GetMessage(gimmickData.nameId) : gimmickData.id.ToString();
			Character character = new Character(name);
			character.NetworkId = targetId;
			character.Position = position;
			character.Rotation = Quaternion.Euler(angle);
			character.housingGimmickData = gimmickData;
			AddCharacter(character);
			return character;
		}

		/// <summary>
		/// A character that the server does not know (a menu's preview model): at position, turned by
		/// rotationY, under id, with its avatar.
		/// </summary>
		public Character AddUnknownCharacter(Vector3 position, float rotationY, int id, ICharacterAvatarData avatarData)
		{
			Character character = new Character(string.Empty);
			character.NetworkId = id;
			character.Position = position;
			character.Rotation = Quaternion.Euler(0f, rotationY, 0f);
			character.avatarData = avatarData;
			AddCharacter(character);
			return character;
		}

		public Character GetHousingGimmickById(int targetId)
		{
			return _characters.Find(c => c.housingGimmickData != null && c.NetworkId == targetId);
		}

		// ---- status helper: the player's party enters with its status (after the login) ----

		/// <summary>
		/// The party's characters (SaveData.OnRecvStatusEvent keeps their data) as the player's own:
		/// each one not here yet comes in under its character id, the one at LeaderIndex as the leader.
		/// </summary>
		public void OnRecvStatusEvent(StatusEvent packet)
		{
			for (int i = 0; i < packet.playerStatuses.Length; i++)
			{
				PlayerStatusPacket member = packet.playerStatuses[i];
				Character character = GetUserById(member.characterId);
				if (character == null && i == packet.LeaderIndex && GetLeaderCharacter() != null && GetLeaderCharacter().NetworkId == 0)
				{
					// The field's leader stood there before the save knew it: it takes the leader's id and name.
					character = GetLeaderCharacter();
					character.NetworkId = member.characterId;
					character.selfTransform.gameObject.name = member.name;
				}
				if (character == null)
				{
					character = new Character(member.name);
					character.NetworkId = member.characterId;
					AddCharacter(character);
				}
				character.IsMy = true;
				character.IsLeader = (i == packet.LeaderIndex);
			}
		}
	}
}
