/*
 * Asks the field for the group-battle map change as soon as a character enters.
 */
namespace Briletro
{
	public class GroupBattleWarpTrigger : TriggerVolume
	{
		FieldMain fieldMain;
		
		public GroupBattleWarpTrigger(FieldMain inFieldMain) : base(MapTriggerType.GroupBattleWarp)
		{
			fieldMain = inFieldMain;
		}
		
		public override bool OnTriggerBegin(Character chara)
		{
			fieldMain.MapChangeForGroupBattleEnter();
			return true;
		}
	}
}
