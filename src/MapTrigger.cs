/*
 * Forwards entry into the volume to the map script player as a trigger-in event keyed by this
 * volume's trigger id.
 */
namespace Briletro
{
	/// <summary>
	/// マップギミック
	/// </summary>
	public class MapTrigger : TriggerVolume
	{
		MapScriptPlayer _mapScriptPlayer;

		public MapTrigger( MapScriptPlayer mapScriptPlayer ) : base( MapTriggerType.Map )
		{
			_mapScriptPlayer = mapScriptPlayer;
		}

		/// <summary>
		/// トリガの開始時
		/// </summary>
		/// <param name="chara">触れた人</param>
		public override bool OnTriggerBegin( Character chara )
		{
			_mapScriptPlayer.TriggerInEvent( GetTriggerId() );
			return true;
		}
	}
}
