namespace Briletro
{
	/// <summary>
	/// The status effects one skill put on a character (skillId); the first effectNum of infos
	/// are live. A timed effect ends when its time passes, a counted one when its count is used.
	/// </summary>
	public class BattleStatusEffect
	{
		public const int InfoMax = 8;

		public int skillId;
		public int effectNum;
		public BattleStatusEffectInfo[] infos = new BattleStatusEffectInfo[InfoMax];

		public BattleStatusEffect()
		{
			for (int i = 0; i < infos.Length; i++)
			{
				infos[i] = new BattleStatusEffectInfo();
			}
		}

		/// <summary>
		/// Adds an effect; when all slots are live the last one is replaced.
		/// </summary>
		public void AddStatus(BattleStatusEffectRemoveType removeType, ParameterEffectInfo parameterEffectInfo)
		{
			int index = effectNum < infos.Length ? effectNum++ : infos.Length - 1;
			BattleStatusEffectInfo info = infos[index];
			info.Reset();
			info.type = parameterEffectInfo.type;
			info.value = parameterEffectInfo.value;
			info.groupId1 = parameterEffectInfo.groupId1;
			info.groupId2 = parameterEffectInfo.groupId2;
			info.removeType = removeType;
			if (removeType == BattleStatusEffectRemoveType.Count)
			{
				info.count = parameterEffectInfo.count;
			}
			else
			{
				info.Start(parameterEffectInfo.time);
			}
		}

		/// <summary>
		/// Passes time on the timed effects; true when one ran out.
		/// </summary>
		public bool Update(float deltaTime)
		{
			bool changed = false;
			for (int i = 0; i < effectNum; i++)
			{
				BattleStatusEffectInfo info = infos[i];
				if (info.removeType == BattleStatusEffectRemoveType.Time)
				{
					info.time -= deltaTime;
				}
				if (!info.IsValid())
				{
					RemoveByIndex(i);
					i--;
					changed = true;
				}
			}
			return changed;
		}

		/// <summary>
		/// Uses one count of each counted effect.
		/// </summary>
		public void CountStatus()
		{
			for (int i = 0; i < effectNum; i++)
			{
				BattleStatusEffectInfo info = infos[i];
				if (info.removeType == BattleStatusEffectRemoveType.Count)
				{
					info.count--;
				}
				if (!info.IsValid())
				{
					RemoveByIndex(i);
					i--;
				}
			}
		}

		public void RemoveStatusByGroupID(int groupId)
		{
			for (int i = 0; i < effectNum; i++)
			{
				if (infos[i].groupId1 == groupId || infos[i].groupId2 == groupId)
				{
					RemoveByIndex(i);
					i--;
				}
			}
		}

		public void Clear()
		{
			for (int i = 0; i < infos.Length; i++)
			{
				infos[i].Reset();
			}
			skillId = 0;
			effectNum = 0;
		}

		public bool IsBuff(ParameterEffectType type)
		{
			for (int i = 0; i < effectNum; i++)
			{
				if (infos[i].type == type)
				{
					return true;
				}
			}
			return false;
		}

		// Moves the later effects down one; the freed slot goes to the end, reset.
		void RemoveByIndex(int index)
		{
			BattleStatusEffectInfo removed = infos[index];
			for (int i = index; i < effectNum - 1; i++)
			{
				infos[i] = infos[i + 1];
			}
			removed.Reset();
			infos[effectNum - 1] = removed;
			effectNum--;
		}
	}
}
