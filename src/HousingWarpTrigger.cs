/*
 * Builds a 0.6-unit cube volume at the given position, turned about the vertical axis; on entry it
 * asks the field to change to a housing room using the ids stored by SetWarpRoomId.
 */
using UnityEngine;

namespace Briletro
{
	public class HousingWarpTrigger : TriggerVolume
	{
		int _characterId;
		int _roomId;
		int _portalId;
		FieldMain _field;

		public HousingWarpTrigger( FieldMain field, Vector3 position, float rotationY ) : base( MapTriggerType.HousingWarp )
		{
			_field = field;
			const float w = 0.6f;
			const float h = 0.6f;
			const float d = 0.6f;
			Vector3 radius = new Vector3( w, h, d );

			//ワールド行列構築
			SetPosition( position );
			// rotationY is in degrees, as Quaternion.AngleAxis expects.
			SetRotation( Quaternion.AngleAxis( rotationY, UnityEngine.Vector3.up ) );
			SetRadius( radius );
			SetVolumeType( TriggerVolumeType.Cube );
		}

		public void SetWarpRoomId( int characterId, int room_id, int portalId )
		{
			_characterId = 0;
			_roomId = room_id;
			_portalId = portalId;
		}

		/// <summary>
		/// トリガの開始時（ワープ開始処理）
		/// </summary>
		public override bool OnTriggerBegin( Character chara )
		{
			_field.MapChangeForHousingRoom( _characterId, _roomId, _portalId );
			return true;
		}
	}
}
