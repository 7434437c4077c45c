/*
 * Applies the same unlock logic as the emotion list to faces, with two stores selected by
 * SetUsableFaceIds: a list of usable ids when story progress separation is on, and SaveData bits
 * by bitNum otherwise. Unlike that list, one face id maps to several FaceData records through
 * GetListByFaceId. A face id counts as unlocked if any of its records is, and unlocking in
 * SaveData mode sets the bit of every record.
 */
using System.Collections.Generic;

namespace Briletro
{
	public class UsableFaceDataList
	{
		private bool _storyProgressSeparation;

		/// <summary>
		/// ストーリー進行管理により使用可能リスト
		/// </summary>
		private List<int> _usableList = new List<int>();

		public void SetUsableFaceIds(int[] faceIds, bool storyProgressSeparation)
		{
			_storyProgressSeparation = storyProgressSeparation;
			// Replaces the list, and a null array leaves it empty.
			_usableList.Clear();
			if (faceIds != null)
			{
				for (int i = 0; i < faceIds.Length; i++)
				{
					_usableList.Add(faceIds[i]);
				}
			}
		}

		public void AddUsableFaceId(int faceId)
		{
			_usableList.Add(faceId);
		}

		public bool IsContain(int faceId)
		{
			for (int i = 0; i < _usableList.Count; i++)
			{
				if (_usableList[i] == faceId)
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
		public bool IsFaceUnlock(FaceData faceData)
		{
			if (faceData == null)
			{
				return false;
			}
			if (faceData.lockFlag && !IsContain(faceData.id))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// ストーリーフラグ依存なしで<br/>
		/// 同じ表情IDのいずれかが解放済みかを取得
		/// </summary>
		public bool IsFaceUnlock(int id, MasterFaceData masterFaceData)
		{
			bool isUse = false;
			// A null list, meaning there are no records for this face id, gives false.
			List<FaceData> list = masterFaceData.GetListByFaceId(id);
			if (list != null)
			{
				for (int i = 0, n = list.Count; i < n; i++)
				{
					FaceData faceData = list[i];
					if (IsFaceUnlock(faceData))
					{
						isUse = true;
						break;
					}
				}
			}
			return isUse;
		}

		/// <summary>
		/// Usable or SaveData.flagsの追加<br />
		/// _storyProgressSeparationの有効状況により変化
		/// </summary>
		public void AddUsableFaceIdForFlag(int id, MasterFaceData masterFaceData, SaveData saveData)
		{
			if (_storyProgressSeparation)
			{
				// In list mode the given id is added once; in SaveData mode each record's bit is
				// set, so a face id with three records sets three bits.
				if (!IsContain(id))
				{
					AddUsableFaceId(id);
				}
			}
			else
			{
				List<FaceData> list = masterFaceData.GetListByFaceId(id);
				if (list != null)
				{
					for (int i = 0, n = list.Count; i < n; i++)
					{
						FaceData faceData = list[i];
						saveData.SetFaceUnlockFlag(faceData.bitNum, true);
					}
				}
			}
		}

		/// <summary>
		/// Usableが登録している　または　SaveData.flags<br />
		/// _storyProgressSeparationの有効状況により変化
		/// </summary>
		public bool IsFaceUnlockForFlag(FaceData faceData, SaveData saveData)
		{
			if (_storyProgressSeparation)
			{
				return IsFaceUnlock(faceData);
			}
			else
			{
				if (faceData == null)
				{
					return false;
				}
				// Same rule as IsFaceUnlock, except that the SaveData bit takes the place of list
				// membership.
				if (faceData.lockFlag && !saveData.IsFaceUnlockFlag(faceData.bitNum))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Usableが登録している　または　SaveData.flags<br />
		/// _storyProgressSeparationの有効状況により変化
		/// </summary>
		public bool IsFaceUnlockForFlag(int id, MasterFaceData masterFaceData, SaveData saveData)
		{
			if (_storyProgressSeparation)
			{
				return IsFaceUnlock(id, masterFaceData);
			}
			bool isUse = false;
			List<FaceData> list = masterFaceData.GetListByFaceId(id);
			if (list != null)
			{
				for (int i = 0, n = list.Count; i < n; i++)
				{
					FaceData faceData = list[i];
					if (IsFaceUnlockForFlag(faceData, saveData))
					{
						isUse = true;
						break;
					}
				}
			}
			return isUse;
		}
	}
}
