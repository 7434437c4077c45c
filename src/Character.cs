using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A character on the field. Its place and facing are those of selfTransform, its own
	/// GameObject; the model (modelObject) is put under it when loaded and is null until then.
	/// </summary>
	public class Character
	{
		public Transform selfTransform;

		public ModelObject modelObject;

		/// <summary>
		/// The id the server knows the character by; a user's is its character id.
		/// </summary>
		public int NetworkId;

		/// <summary>
		/// IsMy: played on this device. IsLeader: the player's own leader. IsPartner: the leader's
		/// partner that follows it.
		/// </summary>
		public bool IsMy;
		public bool IsLeader;
		public bool IsPartner;

		/// <summary>
		/// True for a character that is gone: none, or its object destroyed.
		/// </summary>
		public static bool IsNullOrDestroy(Character character)
		{
			return character == null || character.selfTransform == null;
		}

		public Character(string name)
		{
			selfTransform = new GameObject(name).transform;
		}

		public Vector3 Position
		{
			get { return selfTransform.position; }
			set { selfTransform.position = value; }
		}

		public Quaternion Rotation
		{
			get { return selfTransform.rotation; }
			set { selfTransform.rotation = value; }
		}

		/// <summary>
		/// The action event the character was handed by a trigger, and the field it runs on; null
		/// until a trigger sets them.
		/// </summary>
		public MapActionEventData characterActionEventData;
		public FieldMain characterActionEventField;

		public void SetCharacterActionEvent(MapActionEventData data, FieldMain field)
		{
			characterActionEventData = data;
			characterActionEventField = field;
		}

		/// <summary>
		/// The character's shadow while the shadow manager keeps one for it, else null.
		/// </summary>
		public CharacterShadow shadow;

		/// <summary>
		/// The normal of the ground under the character; up on flat ground.
		/// </summary>
		public Vector3 groundNormal = Vector3.up;
	}
}
