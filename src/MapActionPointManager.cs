using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The action points of the present map, one list per kind (FieldContext.actionPointManager).
	/// </summary>
	public class MapActionPointManager
	{
		/// <summary>
		/// The points of one kind, in the order they were added; each found by its object id.
		/// </summary>
		public class PointList
		{
			private List<MapActionPoint> _points = new List<MapActionPoint>();

			public void Add(MapActionPoint point)
			{
				_points.Add(point);
			}

			public int GetCount()
			{
				return _points.Count;
			}

			public MapActionPoint GetByIndex(int index)
			{
				return _points[index];
			}

			public MapActionPoint GetById(int objectId)
			{
				return _points.Find(p => p.objectId == objectId);
			}

			/// <summary>
			/// Takes the point of the id off the map and out of the list.
			/// </summary>
			public void RemoveById(int objectId)
			{
				MapActionPoint point = GetById(objectId);
				if (point != null)
				{
					point.Destroy();
					_points.Remove(point);
				}
			}

			public void Clear()
			{
				foreach (MapActionPoint point in _points)
				{
					point.Destroy();
				}
				_points.Clear();
			}
		}

		public PointList harvests = new PointList();
		public PointList treasures = new PointList();
		public PointList treasureHunts = new PointList();
		public PointList dropChests = new PointList();
		public PointList actionEvents = new PointList();
		public PointList fishings = new PointList();
		public PointList miningEvents = new PointList();
		public PointList actionGimmicks = new PointList();

		/// <summary>
		/// Puts an open/close gimmick on the map at position, turned by rotationY, open or closed.
		/// </summary>
		public MapActionPoint CreateActionGimmick(int objectId, CharacterType type, ref Vector3 position, float rotationY, string name, bool opened)
		{
			MapActionPoint point = Create(objectId, type, ref position, rotationY, name);
			if (opened)
			{
				point.OnActivate();
			}
			actionGimmicks.Add(point);
			return point;
		}

		/// <summary>
		/// Puts an action event point on the map at position, turned by rotationY.
		/// </summary>
		public MapActionPoint CreateActionEvent(int objectId, CharacterType type, ref Vector3 position, float rotationY, string name)
		{
			MapActionPoint point = Create(objectId, type, ref position, rotationY, name);
			actionEvents.Add(point);
			return point;
		}

		/// <summary>
		/// Puts a treasure hunt point on the map at position, turned by rotationY; activating it
		/// (the target menu) runs activate.
		/// </summary>
		public MapActionPoint CreateTreasureHunt(int objectId, ref Vector3 position, float rotationY, string name, System.Action<MapActionPoint> activate)
		{
			MapActionPoint point = Create(objectId, CharacterType.TreasureHunt, ref position, rotationY, name);
			point.activateCallback = activate;
			treasureHunts.Add(point);
			return point;
		}

		private static MapActionPoint Create(int objectId, CharacterType type, ref Vector3 position, float rotationY, string name)
		{
			MapActionPoint point = new MapActionPoint(objectId, name, position);
			point.characterType = type;
			point.Rotation = Quaternion.Euler(0f, rotationY, 0f);
			return point;
		}

		/// <summary>
		/// Takes every point off the map (the map changes).
		/// </summary>
		public void Clear()
		{
			harvests.Clear();
			treasures.Clear();
			treasureHunts.Clear();
			dropChests.Clear();
			actionEvents.Clear();
			fishings.Clear();
			miningEvents.Clear();
			actionGimmicks.Clear();
		}
	}
}
