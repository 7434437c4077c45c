/*
 * Keeps a list of circle shadows, one per NetworkId, sharing a pool of 20 GameObject slots tracked
 * by a free-index list. Characters are added only when the saved shadow type is Circle, and each
 * gets a CharacterShadow handle. A shadow is initialized lazily in Update; while no index is free,
 * it is neither initialized nor updated. Removal hands the free list to Finalization for shadows
 * in use.
 */
namespace Briletro
{
	using Assets.Scripts.Common.Catalog;
	using System.Collections.Generic;
	using UnityEngine;

	public class CharacterShadowManager
	{
		/// <summary>
		/// Pool size: at most this many slots exist, and shadows beyond that wait in the list.
		/// </summary>
		private const int maxStackCount = 20;

		private List<CharacterShadowBase> shadowList;
		private GameObject[] shadowObjectList;
		private List<int> freeIndexList;

		public CharacterShadowManager()
		{
			this.shadowList = new List<CharacterShadowBase>();
			this.shadowObjectList = new GameObject[maxStackCount];
			this.freeIndexList = new List<int>(maxStackCount);

			for (int i = 0; i < maxStackCount; i++)
			{
				this.freeIndexList.Add(i);
			}
		}

		public void Destroy()
		{
			foreach (GameObject obj in this.shadowObjectList)
			{
				UnityEngine.Object.Destroy(obj);
			}
			this.shadowList = null;
		}

		/// <summary>
		/// 影の更新
		/// </summary>
		public void Update()
		{
			for (int i = 0, shadowCount = this.shadowList.Count; i < shadowCount; ++i)
			{
				CharacterShadowBase shadow = this.shadowList[i];
				if (shadow.IsUsed() == false)
				{
					if (this.freeIndexList.Count == 0)
					{
						continue;
					}
					// Initialization receives the pool and the free list; Finalization in
					// RemoveCharacter gets the same list back.
					shadow.Initialization(this.shadowObjectList, this.freeIndexList);
				}

				shadow.Update();
			}
		}

		/// <summary>
		/// 一つ足のキャラクターを影付きで追加
		/// </summary>
		public void AddOneLegCharacter(Character c)
		{
			if (GlobalData.saveData.configData.GetShadowType() != ShadowType.Circle)
			{
				return;
			}

			// A character already listed by NetworkId is not added again, and its existing handle
			// is kept.
			if (Find(c.NetworkId) == null)
			{
				this.shadowList.Add(new CharacterShadowOneLeg(c));
				c.shadow = new CharacterShadow(c, this);
			}
		}

		/// <summary>
		/// 二本足のキャラクターを影付きで追加
		/// </summary>
		public void AddTwoLegsCharacter(Character c)
		{
			if (GlobalData.saveData.configData.GetShadowType() != ShadowType.Circle)
			{
				return;
			}

			if (Find(c.NetworkId) == null)
			{
				this.shadowList.Add(new CharacterShadowTwoLegs(c));
				c.shadow = new CharacterShadow(c, this);
			}
		}

		/// <summary>
		/// 影付きキャラクターを削除
		/// </summary>
		public void RemoveCharacter(Character c)
		{
			int id = c.NetworkId;

			for (int i = 0, shadowCount = this.shadowList.Count; i < shadowCount; ++i)
			{
				CharacterShadowBase shadow = this.shadowList[i];
				if (shadow.character.NetworkId == id)
				{
					if (shadow.IsUsed())
					{
						shadow.Finalization(this.freeIndexList);
					}
					// Breaking right after RemoveAt keeps the cached count from running past the
					// shortened list.
					this.shadowList.RemoveAt(i);
					c.shadow = null;
					break;
				}
			}
		}

		public void SetVisible(Character c, bool b)
		{

			CharacterShadowBase shadow = Find(c.NetworkId);
			if (shadow != null)
			{
				// Shadows still waiting for initialization ignore visibility requests.
				if (shadow.IsUsed())
				{
					shadow.SetVisible(b);
				}
			}
		}

		/// <summary>
		/// Linear search by NetworkId, returning null when absent.
		/// </summary>
		private CharacterShadowBase Find(int id)
		{
			for (int i = 0, shadowCount = this.shadowList.Count; i < shadowCount; ++i)
			{
				CharacterShadowBase shadow = this.shadowList[i];
				if (shadow.character.NetworkId == id)
				{
					return shadow;
				}
			}
			return null;
		}
	}
}
