/*
 * Drag-end data: the press position, held in a field named pressPostion, and the current position
 * as Vector2.
 */
using UnityEngine;

namespace Briletro
{
	public struct LegacyUIDragEndEvent
	{
		public Vector2 pressPostion;
		public Vector2 position;
	}
}
