using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! Transform をキャッシュして持つ MonoBehaviour の基底.
	//! Subclasses set selfTransform in their Awake.
	//===============================================================
	public class TransformObject : MonoBehaviour
	{
		public Transform selfTransform;
	}
}
