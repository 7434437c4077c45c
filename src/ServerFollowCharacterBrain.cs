/*
 * Makes a character follow its parent character, found by id through the manager, using a
 * two-state loop. Thinking waits until the parent is at least 2.5 units away horizontally, then
 * switches to Move. Move warps onto the parent at 100 units or more, stops within 1.5 units, and
 * otherwise steps toward it while picking Run or Walk. Start must run before Update, because both
 * modes read the stored character and manager.
 */
using UnityEngine;


namespace Briletro
{
	public class ServerFollowCharacterBrain : ICharacterBrain
	{
		enum Mode
		{
			Thinking,
			Move,
		}


		/// <summary>
		/// Never set in the constructor, so it starts as Thinking, the enum's default value.
		/// </summary>
		Mode _mode;
		Character _character;
		CharacterManager _characterManager;



		public ServerFollowCharacterBrain()
		{

		}



		public void Start( Character character, CharacterManager characterManager )
		{
			_character = character;
			_characterManager = characterManager;
		}



		public void Update( float deltaTime )
		{
			switch ( _mode )
			{
				case Mode.Thinking:
					ModeThinking( deltaTime );
					break;

				case Mode.Move:
					ModeMove( deltaTime );
					break;
			}
		}



		void ModeThinking( float deltaTime )
		{
			Character parent = GetParent();
			if ( parent != null )
			{
				Vector3 parentPos = parent.Position;
				float arivalDiffLength = GetArrivalPositionLength( parentPos );


				// ※距離が遠い場合に追従

				const float adjustOkLen = 2.5f;
				const float adjustOkLenSq = ( adjustOkLen * adjustOkLen );
				// Distances are squared, so a parent 3 units away gives 9 >= 6.25 and starts
				// moving.
				if ( adjustOkLenSq <= arivalDiffLength )
				{
					_mode = Mode.Move;
				}
			}
		}



		void ModeMove( float deltaTime )
		{
			Character parent = GetParent();
			if ( parent != null )
			{
				Vector3 parentPos = parent.Position;
				float arivalDiffLength = GetArrivalPositionLength( parentPos );


				// ※MaxDist100m を超えている場合はありえない位置ずれを疑いワープ

				const float warpOkLen = 100f;
				const float warpOkLenSq = ( warpOkLen * warpOkLen );
				if ( warpOkLenSq <= arivalDiffLength )
				{
					_character.Position = parentPos;
					
					_character.SetNextMotion( CharacterMotionStateType.Idle );
					_mode = Mode.Thinking;
					return;
				}


				// ※移動する距離が近い場合はおわり (めりこみ防止のためすこし離れる)

				const float arrivalLen = 1.5f;
				const float arrivalLenSq = ( arrivalLen * arrivalLen );
				// Stopping below 1.5 but resuming only at 2.5 leaves a gap that keeps the mode
				// from flipping every frame.
				if ( arrivalLenSq > arivalDiffLength )
				{
					_character.SetNextPosition( _character.Position );
					_mode = Mode.Thinking;
					return;
				}



				// ※少し手前の位置に移動する

				Vector3 diff = ( parentPos - _character.Position );
				// This is at least 1.5 here, because the horizontal distance already passed the
				// stop check, so the division below never divides by zero.
				float diffDist = diff.magnitude;
				parentPos = ( _character.Position + diff * ( arrivalLen / diffDist ) );


				// ※向きを取得

				diff.y = 0f;
				// With y zeroed, the facing changes only around the vertical axis.
				_character.SetNextRotation( Quaternion.LookRotation( diff ) );
				_character.SetNextPosition( parentPos );
				
				
				// ※距離に応じてモーション

				const float runLen = 3.5f;
				const float runLenSq = ( runLen * runLen );
				// For example, 4 units gives 16 >= 12.25, so Run.
				if ( runLenSq <= arivalDiffLength )
				{
					_character.SetNextMotion( CharacterMotionStateType.Run );
				}
				else
				{
					_character.SetNextMotion( CharacterMotionStateType.Walk );
				}
			}
		}



		float GetArrivalPositionLength( Vector3 tgt )
		{
			Vector3 diff = ( tgt - _character.Position );
			diff.y = 0f;
			// Returns the squared distance with height ignored, so callers compare against squared
			// limits.
			float diffLength = diff.sqrMagnitude;

			return diffLength;
		}



		Character GetParent()
		{
			return _characterManager.GetUserById( _character.parentCharacterId );
		}
	}
}
