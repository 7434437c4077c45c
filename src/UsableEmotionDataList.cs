/*
 * Decides whether emotions are unlocked, using one of two stores chosen by the flag passed to
 * SetUsableEmotionIds. When story progress separation is on, unlocked ids live in an in-memory
 * list; otherwise they are bits in SaveData addressed by each emotion's bitNum. An emotion whose
 * lockFlag is false counts as unlocked in either mode, and a null emotion never does. The mode is
 * false until SetUsableEmotionIds sets it.
 */
using System.Collections.Generic;

namespace Briletro
{
	public class UsableEmotionDataList
	{
		private bool _storyProgressSeparation;

		/// <summary>
		/// 使用可能リスト
		/// </summary>
		private List<int> _usableList = new List<int>();

		public void SetUsableEmotionIds(int[] emotionIds, bool storyProgressSeparation)
		{
			_storyProgressSeparation = storyProgressSeparation;
			// Replaces the list rather than merging into it, and a null array leaves the list
			// empty.
			_usableList.Clear();
			if (emotionIds != null)
			{
				for (int i = 0; i < emotionIds.Length; i++)
				{
					_usableList.Add(emotionIds[i]);
				}
			}
		}

		public void AddUsableEmotionId(int emotionId)
		{
			// Does not check for duplicates, unlike AddUsableEmotionIdForFlag.
			_usableList.Add(emotionId);
		}

		public bool IsContain(int emotionId)
		{
			for (int i = 0; i < _usableList.Count; i++)
			{
				if (_usableList[i] == emotionId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ストーリーフラグ依存なしで<br/>
		/// ロックされていないかUsableに登録されている場合に解放済みかを取得
		/// </summary>
		public bool IsEmotionUnlock(EmotionData emotionData)
		{
			if (emotionData == null)
			{
				return false;
			}
			if (emotionData.lockFlag && !IsContain(emotionData.id))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// ストーリーフラグ依存なしで<br/>
		/// ロックされていないかUsableに登録されている場合に解放済みかを取得
		/// </summary>
		public bool IsEmotionUnlock(int id, MasterEmotionData masterEmotionData)
		{
			return IsEmotionUnlock(masterEmotionData.GetById(id));
		}

		/// <summary>
		/// _storyProgressSeparationの有効状況によりUsableかSaveData.flagsで解放済みかを取得
		/// </summary>
		public bool IsEmotionUnlock(EmotionData emotionData, SaveData saveData)
		{
			// Only a locked emotion outside separation mode reaches the SaveData check; every
			// other case uses the list-based test.
			if (_storyProgressSeparation || emotionData == null || !emotionData.lockFlag)
			{
				return IsEmotionUnlock(emotionData);
			}
			return saveData.IsEmotionUnlockFlag(emotionData.bitNum);
		}

		/// <summary>
		/// Usable or SaveData.flagsの追加<br />
		/// _storyProgressSeparationの有効状況により変化
		/// </summary>
		public void AddUsableEmotionIdForFlag(int id, MasterEmotionData masterEmotionData, SaveData saveData)
		{
			if (_storyProgressSeparation)
			{
				if (!IsContain(id))
				{
					AddUsableEmotionId(id);
				}
			}
			else
			{
				EmotionData emotionData = masterEmotionData.GetById(id);
				// The result of GetById is used directly, so id must exist in the master data.
				saveData.SetEmotionUnlockFlag(emotionData.bitNum, true);
			}
		}


		/// <summary>
		/// Usableが登録している　または　SaveData.flags<br />
		/// _storyProgressSeparationの有効状況により変化
		/// </summary>
		public bool IsEmotionUnlockForFlag(EmotionData emotionData, SaveData saveData)
		{
			if (_storyProgressSeparation)
			{
				return IsEmotionUnlock(emotionData);
			}
			if (emotionData == null)
			{
				return false;
			}
			if (emotionData.lockFlag && !saveData.IsEmotionUnlockFlag(emotionData.bitNum))
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Usableが登録している　または　SaveData.flags<br />
		/// _storyProgressSeparationの有効状況により変化
		/// </summary>
		public bool IsEmotionUnlockForFlag(int id, MasterEmotionData masterEmotionData, SaveData saveData)
		{
			if (_storyProgressSeparation)
			{
				return IsEmotionUnlock(id, masterEmotionData);
			}
			return IsEmotionUnlockForFlag(masterEmotionData.GetById(id), saveData);
		}
	}
}
