using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Movement tests of field characters against the map's colliders.
	/// </summary>
	public static class CharacterMoveCalculator
	{
		/// <summary>
		/// True when a sphere of radius bodySize can travel from from to to without touching a
		/// collider of the layers in mask.
		/// </summary>
		public static bool IsSphereCastConnected(Vector3 from, Vector3 to, float bodySize, int mask)
		{
			return !Physics.CheckCapsule(from, to, bodySize, mask);
		}
	
		//! スティック入力の遊び / 走りになる入力の大きさ
		public const float InputDeadZone = 0.1f;
		public const float InputRunThreshold = 0.6f;

		//! 入力移動で先に置く目標位置までの距離
		public const float InputLookAhead = 1.0f;

		/// <summary>
		/// The move of a stick input (x right, z forward on the screen), turned by the camera's
		/// heading: path is a place ahead on that heading and dir faces it. A small stick walks, a
		/// full one runs; auto-run runs ahead without input. motionState comes back with the
		/// motion to ask for, None when it stays the same. False when there is no move.
		/// </summary>
		public static bool CalcInputMove(out Vector3 path, out Quaternion dir, ref CharacterMotionStateType motionState, Vector3 input, bool isAutoRun, Character character, Camera camera, ConfigData configData)
		{
			CharacterMotionStateType current = motionState;
			path = character.Position;
			dir = character.Rotation;

			Vector3 forward = Vector3.forward;
			if (camera != null)
			{
				forward = camera.transform.forward;
				forward.y = 0f;
				if (forward.sqrMagnitude < 1e-6f)
				{
					forward = Vector3.forward;
				}
				forward.Normalize();
			}
			Vector3 right = new Vector3(forward.z, 0f, -forward.x);
			Vector3 move = right * input.x + forward * input.z;
			float amount = move.magnitude;

			CharacterMotionStateType next;
			if (amount < InputDeadZone)
			{
				if (!isAutoRun)
				{
					motionState = (current == CharacterMotionStateType.Walk || current == CharacterMotionStateType.Run) ? CharacterMotionStateType.Idle : CharacterMotionStateType.None;
					return false;
				}
				move = character.Rotation * Vector3.forward;
				move.y = 0f;
				next = CharacterMotionStateType.Run;
			}
			else
			{
				next = (amount >= InputRunThreshold || isAutoRun) ? CharacterMotionStateType.Run : CharacterMotionStateType.Walk;
			}
			move.Normalize();
			path = character.Position + move * InputLookAhead;
			dir = Quaternion.LookRotation(move);
			motionState = (next == current) ? CharacterMotionStateType.None : next;
			return true;
		}

		/// <summary>
		/// The step of a character at charaPosition toward a target, stopping stopLength short of
		/// it (ground distance). Within stopLength it stays, asks for Idle and returns false; else
		/// nextPosition is the stop point, nextRotation faces the target, and it runs from twice
		/// stopLength away and walks nearer.
		/// </summary>
		public static bool ApproachToTargetArea(out Vector3 nextPosition, out Quaternion nextRotation, ref CharacterMotionStateType motionState, Vector3 targetPosition, Vector3 charaPosition, float stopLength)
		{
			Vector3 diff = targetPosition - charaPosition;
			diff.y = 0f;
			float length = diff.magnitude;
			nextPosition = charaPosition;
			nextRotation = length > 1e-5f ? Quaternion.LookRotation(diff) : Quaternion.identity;
			if (length <= stopLength)
			{
				motionState = CharacterMotionStateType.Idle;
				return false;
			}
			nextPosition = charaPosition + diff * ((length - stopLength) / length);
			motionState = length >= stopLength * 2f ? CharacterMotionStateType.Run : CharacterMotionStateType.Walk;
			return true;
		}
	}
}
