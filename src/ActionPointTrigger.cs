/*
 * Links a map action point to a trigger volume: entry calls OnActivate while the point reports not
 * opened, and exit calls it while the point reports opened.
 */
namespace Briletro
{
	public class ActionPointTrigger : TriggerVolume
	{
		MapActionPoint actionPoint;
		
		public ActionPointTrigger(MapActionPoint inActionPoint) : base( MapTriggerType.ActionPoint )
		{
			actionPoint = inActionPoint;
		}
		//プレイヤーが重なった
		public override bool OnTriggerBegin(Character character)
		{
			// Returns true only when OnActivate ran; a null or destroyed point is skipped.
			if ( MapActionPoint.IsNullOrDestroy(actionPoint) == false &&
			    actionPoint.CanActivate() &&
			    actionPoint.IsOpened() == false 
			   )
			{
				actionPoint.OnActivate();
				return true;
			}
			return false;
		}

		public override bool OnTriggerEnd(Character character)
		{
			if ( MapActionPoint.IsNullOrDestroy(actionPoint) == false &&
			   actionPoint.CanActivate() &&
			   actionPoint.IsOpened() 
			   )
			{
				actionPoint.OnActivate();
				return true;
			}
			return false;
		}
	}
}
