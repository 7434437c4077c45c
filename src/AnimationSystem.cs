using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A model's motions: the states of its Animation component by name hash (AnimationData),
	/// and its animation groups (group id → the states a motion plays). The blend trees
	/// (AnimationPlayableGraph) and the motion state machine turn states on and weight them here.
	/// </summary>
	public class AnimationSystem
	{
		private Animation _animation;
		private Dictionary<int, AnimationData> _datas = new Dictionary<int, AnimationData>();
		private List<AnimationGroupList> _groupLists = new List<AnimationGroupList>();

		public AnimationSystem(Animation animation)
		{
			_animation = animation;
		}

		public Animation GetAnimation()
		{
			return _animation;
		}

		/// <summary>
		/// Adds (or replaces) a state playing this clip under this name.
		/// </summary>
		public AnimationData AddClip(AnimationClip clip, string stateName)
		{
			_animation.AddClip(clip, stateName);
			AnimationData data = new AnimationData(_animation[stateName], stateName);
			_datas[data.stateNameHash] = data;
			return data;
		}

		public int GetDataCount()
		{
			return _datas.Count;
		}

		/// <summary>
		/// The state of this name hash, or null.
		/// </summary>
		public AnimationData GetData(int stateNameHash)
		{
			AnimationData data;
			return _datas.TryGetValue(stateNameHash, out data) ? data : null;
		}

		/// <summary>
		/// Adds a list of animation groups; a group id found in an earlier list wins.
		/// </summary>
		public void AddAnimationGroupList(AnimationGroupList groupList)
		{
			_groupLists.Add(groupList);
		}

		public AnimationGroupData SearchAnimationGroup(int id)
		{
			for (int i = 0; i < _groupLists.Count; i++) {
				AnimationGroupData group = _groupLists[i].GetGroup(id);
				if (group != null) {
					return group;
				}
			}
			return null;
		}

		public bool IsEnabled(int stateNameHash)
		{
			AnimationData data = GetData(stateNameHash);
			return data != null && data.state.enabled;
		}

		public void SetEnabled(int stateNameHash, bool enabled)
		{
			AnimationData data = GetData(stateNameHash);
			if (data != null) {
				data.state.enabled = enabled;
			}
		}

		public void SetLayer(int stateNameHash, int layer)
		{
			AnimationData data = GetData(stateNameHash);
			if (data != null) {
				data.state.layer = layer;
			}
		}

		public void SetWeight(int stateNameHash, float weight)
		{
			AnimationData data = GetData(stateNameHash);
			if (data != null) {
				data.state.weight = weight;
			}
		}

		public float GetWeight(int stateNameHash)
		{
			AnimationData data = GetData(stateNameHash);
			return data != null ? data.state.weight : 0.0f;
		}

		/// <summary>
		/// Plays the first state of a group alone on its layer; false when the group or its state
		/// is missing.
		/// </summary>
		public bool PlayGroup(int groupId)
		{
			AnimationGroupData group = SearchAnimationGroup(groupId);
			if (group == null || GetData(group.GetHash(0)) == null) {
				return false;
			}
			return _animation.Play(group.GetName(0));
		}

		/// <summary>
		/// Moves the enabled states on by deltaTime at their speed.
		/// </summary>
		public void Update(float deltaTime)
		{
			foreach (AnimationData data in _datas.Values) {
				if (data.state.enabled) {
					data.state.time += deltaTime * data.state.speed;
				}
			}
		}
	}
}
