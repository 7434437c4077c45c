using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The motion files of one model, loaded through the ResourceManager: its common motions
	/// (a motion folder: "anim_group" names the states of each group, "anim_event" the events),
	/// an extra animation group folder, and a rider's motions on a mount (pet common motion).
	/// Load* requests the files, Is*Ready tells they are read, Apply* puts them on an
	/// AnimationSystem (a state per group animation; its clip is the motion file's, or a blank
	/// one-second clip when the art is missing). Cache hands the files to a cache that keeps them;
	/// Unload gives back the ones still held.
	/// </summary>
	public class AnimationResource
	{
		public const string GroupFileName = "anim_group";
		public const string EventFileName = "anim_event";

		private IResource _commonGroup;
		private IResource _commonEvent;
		private IResource _animGroup;
		private IResource _petGroup;
		private System.Collections.Generic.Dictionary<IResource, string> _names = new System.Collections.Generic.Dictionary<IResource, string>();

		private IResource Load(string filename)
		{
			IResource res = ResourceManager.Load(filename);
			_names[res] = filename;
			return res;
		}

		//! 共通モーションのイベント (null until applied or when the model has none)
		public AnimationEventList animEventList;

		public void LoadCommonMotion(string path)
		{
			_commonGroup = Load(path + GroupFileName);
			_commonEvent = Load(path + EventFileName);
		}

		public bool IsCommonMotionReady()
		{
			return IsReady(_commonGroup) && IsReady(_commonEvent);
		}

		public void LoadAnimGroup(string path)
		{
			_animGroup = Load(path + GroupFileName);
		}

		public bool IsAnimGroupReady()
		{
			return IsReady(_animGroup);
		}

		public void LoadPetCommonMotion(string path)
		{
			_petGroup = Load(path + "/" + GroupFileName);
		}

		public bool IsPetCommonMotionReady()
		{
			return IsReady(_petGroup);
		}

		private static bool IsReady(IResource res)
		{
			return res == null || res.IsReady();
		}

		public void ApplyCommonMotion(AnimationSystem animation)
		{
			Apply(_commonGroup, animation);
			if (_commonEvent != null) {
				AnimationEventList list = new AnimationEventList();
				animEventList = list.Load(_commonEvent.GetResource()) ? list : null;
			}
		}

		public void ApplyAnimGroup(AnimationSystem animation)
		{
			Apply(_animGroup, animation);
		}

		public void ApplyPetCommonMotion(AnimationSystem animation)
		{
			Apply(_petGroup, animation);
		}

		private static void Apply(IResource res, AnimationSystem animation)
		{
			if (res == null) {
				return;
			}
			AnimationGroupList groupList = new AnimationGroupList();
			if (!groupList.Load(res.GetResource())) {
				return;
			}
			animation.AddAnimationGroupList(groupList);
			for (int i = 0; i < groupList.groups.Length; i++) {
				AnimationGroupData group = groupList.groups[i];
				for (int j = 0; j < group.num; j++) {
					string name = group.GetName(j);
					if (animation.GetData(group.GetHash(j)) == null) {
						AnimationClip clip = new AnimationClip();
						clip.name = name;
						clip.wrapMode = group.isLoop ? WrapMode.Loop : WrapMode.Once;
						animation.AddClip(clip, name);
					}
				}
			}
		}

		/// <summary>
		/// The cache takes over the files; this resource no longer gives them back.
		/// </summary>
		public void Cache(ResourceCache cache)
		{
			CacheOne(cache, ref _commonGroup);
			CacheOne(cache, ref _commonEvent);
			CacheOne(cache, ref _animGroup);
			CacheOne(cache, ref _petGroup);
		}

		private void CacheOne(ResourceCache cache, ref IResource res)
		{
			if (res != null) {
				cache.Add(_names[res], res);
				res = null;
			}
		}

		public void Unload()
		{
			ResourceManager.Unload(_commonGroup);
			ResourceManager.Unload(_commonEvent);
			ResourceManager.Unload(_animGroup);
			ResourceManager.Unload(_petGroup);
			_commonGroup = null;
			_commonEvent = null;
			_animGroup = null;
			_petGroup = null;
		}
	}
}
