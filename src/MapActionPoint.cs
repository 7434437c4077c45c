using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A point on the map the player can act on: a harvest, treasure or fishing point, a mining or
	/// action event, a drop chest, a gimmick. It stands on the map like a character (its position,
	/// its display name in the target menu). OnActivate opens it, or closes it again when open, and
	/// tells its owner (activateCallback), which runs what the point does.
	/// </summary>
	public class MapActionPoint : Character
	{
		public int objectId;
		public CharacterType characterType;
		//! Called on each activation; the owner that made the point runs its action.
		public System.Action<MapActionPoint> activateCallback;

		private string _displayName;
		private bool _enable = true;
		private bool _opened;
		private string _animation;
		private Character _leaderCharacter;
		private Character _partnerCharacter;
		private MapActionEventData _leaderActionEventData;
		private MapActionEventData _partnerActionEventData;
		private FieldMain _field;

		public MapActionPoint(int objectId, string displayName, Vector3 position) : base(displayName)
		{
			this.objectId = objectId;
			_displayName = displayName;
			Position = position;
		}

		public string GetDisplayName()
		{
			return _displayName;
		}

		/// <summary>
		/// Whether the point can be acted on now: it is on the map and enabled.
		/// </summary>
		public bool CanActivate()
		{
			return !IsNullOrDestroy(this) && _enable;
		}

		public void SetEnable(bool enable)
		{
			_enable = enable;
		}

		public bool IsOpened()
		{
			return _opened;
		}

		public void OnActivate()
		{
			_opened = !_opened;
			if (activateCallback != null)
			{
				activateCallback(this);
			}
		}

		/// <summary>
		/// Plays the point's animation ("open", "close"); the last one asked for is kept.
		/// </summary>
		public void PlayAnimation(string name)
		{
			_animation = name;
		}

		public string GetAnimation()
		{
			return _animation;
		}

		/// <summary>
		/// The leader and partner an action event acts with, bound when it enters the target menu.
		/// </summary>
		public void SetLeaderCharacter(Character character)
		{
			_leaderCharacter = character;
		}

		public void SetPartnerCharacter(Character character)
		{
			_partnerCharacter = character;
		}

		public Character GetLeaderCharacter()
		{
			return _leaderCharacter;
		}

		public Character GetPartnerCharacter()
		{
			return _partnerCharacter;
		}

		/// <summary>
		/// The action events the leader and the partner play at an action event point, and the
		/// field they play on.
		/// </summary>
		public void SetLeaderActionEventData(MapActionEventData data)
		{
			_leaderActionEventData = data;
		}

		public void SetPartnerActionEventData(MapActionEventData data)
		{
			_partnerActionEventData = data;
		}

		public void SetField(FieldMain field)
		{
			_field = field;
		}

		public MapActionEventData GetLeaderActionEventData()
		{
			return _leaderActionEventData;
		}

		public MapActionEventData GetPartnerActionEventData()
		{
			return _partnerActionEventData;
		}

		public FieldMain GetField()
		{
			return _field;
		}

		/// <summary>
		/// Takes the point off the map.
		/// </summary>
		public void Destroy()
		{
			if (selfTransform != null)
			{
				Object.Destroy(selfTransform.gameObject);
				selfTransform = null;
			}
		}
	}
}
