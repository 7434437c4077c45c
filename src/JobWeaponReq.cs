/*
 * Carries one job weapon operation to the server. GetRequestCode maps the operation to its request
 * code and falls back to the build code for any operation it does not list. Write sends all seven
 * fields in code order 0 to 6, so fields an operation does not use still go out with whatever they
 * hold, zero by default.
 */
namespace Briletro
{
	/// <summary>
	/// ジョブ武器操作の要求: the operation (JobWeaponOperationCode) with the weapon, item, ability
	/// slot and group it names. Answered by JobWeaponEvent with the same operation.
	/// </summary>
	public class JobWeaponReq : RequestPacketBase
	{
		public JobWeaponOperationCode Operation;
		public long WeaponUniqueId;
		public int ItemMasterId;
		public int PassiveGroupId;
		public int AbilityIndex;
		public int AbilityEffectId;
		public int SelectionGroup;

		public JobWeaponReq(JobWeaponOperationCode inOperation)
		{
			Operation = inOperation;
		}

		public override RequestCode GetRequestCode()
		{
			switch (Operation)
			{
			case JobWeaponOperationCode.Receive:					return RequestCode.JobWeaponReceive;
			case JobWeaponOperationCode.Discard:					return RequestCode.JobWeaponDiscard;
			case JobWeaponOperationCode.ReSelectionStart:			return RequestCode.JobWeaponReSelectionStart;
			case JobWeaponOperationCode.ReSelectionAbilityConfirm:	return RequestCode.JobWeaponReSelectionConfirm;
			default:												return RequestCode.JobWeaponBuild;
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(7);
			writer.WriteParameterCode(0);
			// Besides choosing the request code, the operation is also sent as a single byte, so
			// enum values above 255 would be truncated.
			writer.WriteByte((byte)Operation);
			writer.WriteParameterCode(1);
			// The weapon id goes out as a plain long, while the other numbers use the packed int
			// writer.
			writer.WriteLong(WeaponUniqueId);
			writer.WriteParameterCode(2);
			writer.WritePackInt32(ItemMasterId);
			writer.WriteParameterCode(3);
			writer.WritePackInt32(PassiveGroupId);
			writer.WriteParameterCode(4);
			writer.WritePackInt32(AbilityIndex);
			writer.WriteParameterCode(5);
			writer.WritePackInt32(AbilityEffectId);
			writer.WriteParameterCode(6);
			writer.WritePackInt32(SelectionGroup);
		}
	}
}
