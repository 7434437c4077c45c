/*
 * Starts boss matching when a character enters the volume and aborts matching when one leaves.
 */
using UnityEngine;

namespace Briletro
{
	public class MatchingTrigger : TriggerVolume
	{
		FieldMain _field;


		public MatchingTrigger(FieldMain field) : base( MapTriggerType.Matching )
		{
			_field = field;
		}
		
		public override bool OnTriggerBegin( Character chara )
		{
			_field.matchingInfo.MatchingStart( MatchingType.BossMatching );
			return true;
		}
		
		public override bool OnTriggerEnd( Character chara )
		{
			_field.matchingInfo.MatchingAbort();
			return true;
		}
	}
}
