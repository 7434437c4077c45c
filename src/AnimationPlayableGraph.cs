/*
 * Builds blend trees from AnimationPlayableList records and each Update turns two shared blend
 * parameters into per-state weights on an AnimationSystem. Create must run first: CreateBlendParam
 * makes the parameters, then CreateBlendTree groups records into trees whose children are
 * animation state hashes. Update lets each enabled tree write weights, then calls PostUpdate on
 * every parameter so the next frame can detect changes. Trees start with their own flag off and
 * are switched by id through SetEnabled(int, bool), while SetEnabled(bool) toggles the whole
 * graph.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using CidLib.Define;
using MathUtil;

namespace Briletro {
	public class AnimationPlayableGraph {
		
		/// <summary>
		/// One blend target: an animation state hash and its position. threshold reads only the x
		/// coordinate, which the one-dimensional tree compares against.
		/// </summary>
		private struct BlendTreeChild {
			public int stateNameHash;
			public Vector2 position;
			
			public float threshold {
				get { return position.x; }
			}
		}
		
		/// <summary>
		/// Holds the current blend value and the value seen at the last PostUpdate. Setting the
		/// previous value to float.MinValue makes IsChanged report true until the next PostUpdate,
		/// which forces trees that check it to rewrite their weights.
		/// </summary>
		private class BlendParameter {
			public float blendValue;
			
			float prevBlendValue;

			public BlendParameter(AnimationBlendParameterType inBlendParamType) {
				SetForceUpdate();
			}

			public void SetForceUpdate() {
				prevBlendValue = float.MinValue;
			}

			public void PostUpdate() {
				prevBlendValue = blendValue;
			}
			
			public bool IsChanged() {
				return (blendValue != prevBlendValue);
			}
		} 
		
		
		/// <summary>
		/// Shared base for the tree kinds. The enabled flag records whether the tree should drive
		/// its children. SetEnabled applies the change to the children at once. SetEnableReserve
		/// only stores the flag, and the children are set up later when the graph-level
		/// SetEnabled(true) calls EnableChildren.
		/// </summary>
		private abstract class BlendTreeBase {
			public int blendTreeId;
			
			protected List<BlendTreeChild> children;
			
			bool enabled;
			
			public abstract void Init();
			
			public abstract void SetForceUpdate();
			
			public abstract void Update(AnimationSystem animation);

			public void SetEnableReserve(bool b, AnimationSystem animation) {
				enabled = b;
			}

			public void SetEnabled(bool b, AnimationSystem animation) {
				enabled = b;
				if (b) {
					EnableChildren(animation);
				} else {
					DisableChildren(animation);
				}
			}

			/// <summary>
			/// Moves every child state onto layer 1 and forces a refresh, so the next Update
			/// rewrites weights even when no parameter value changed.
			/// </summary>
			public void EnableChildren(AnimationSystem animation) {
				const int layer = 1;
				for (int j = 0, count = children.Count; j < count; ++j) {
					int stateNameHash = children[j].stateNameHash;
					animation.SetLayer(stateNameHash, layer);
				}
				SetForceUpdate();
			}

			/// <summary>
			/// Undoes EnableChildren: each child gets weight 0, is disabled and goes back to layer
			/// 0.
			/// </summary>
			public void DisableChildren(AnimationSystem animation) {
				for (int j = 0, count = children.Count; j < count; ++j) {
					int stateNameHash = children[j].stateNameHash;
					animation.SetWeight(stateNameHash, 0f);
					animation.SetEnabled(stateNameHash, false);
					animation.SetLayer(stateNameHash, 0);
				}
			}

			public bool IsEnabled() {
				return enabled;
			}

			/// <summary>
			/// A state is enabled only when it receives a positive weight, and is disabled at zero
			/// or below. The IsEnabled checks skip redundant toggles, and a state that is already
			/// disabled is left untouched at zero weight.
			/// </summary>
			protected void SetWeight(int stateNameHash, float blendWeight, AnimationSystem animation) {
				if (blendWeight > 0f) {
					if (!animation.IsEnabled(stateNameHash)) {
						animation.SetEnabled(stateNameHash, true);
					}
					animation.SetWeight(stateNameHash, blendWeight);
				} else {
					if (animation.IsEnabled(stateNameHash)) {
						animation.SetWeight(stateNameHash, 0f);
						animation.SetEnabled(stateNameHash, false);
					}
				}
			}
		}
		
		private class BlendTreeSimple1D : BlendTreeBase {
			private BlendParameter blendParam;
			private float blendValueRangeMin;
			private float blendValueRangeMax;
			private int currentIndex;
			
			public BlendTreeSimple1D(List<BlendTreeChild> inChildren, BlendParameter inBlendParam) {
				children = inChildren;
				blendParam = inBlendParam;
			}

			/// <summary>
			/// Needs at least one child here, and Update reads index foundIndex+1, so it needs two.
			/// The clamp range runs from the first child's threshold to the last, so thresholds are
			/// taken to be ascending.
			/// </summary>
			public override void Init() {
				blendValueRangeMin = children[0].threshold;
				blendValueRangeMax = children[children.Count-1].threshold;
				currentIndex = 0;
			}
			
			public override void SetForceUpdate() {
				blendParam.SetForceUpdate();
			}

			/// <summary>
			/// Finds the first adjacent pair whose thresholds bracket the clamped value and
			/// interpolates between them. Example: thresholds 0, 1, 3 and value 2 fail the pair
			/// (0,1) and match (1,3), giving t = (2-1)/(3-1) = 0.5 and foundIndex 1, so children 1
			/// and 2 each get 0.5. A value of exactly 1 matches the first pair with t = 1. Equal
			/// thresholds leave t at 1.
			/// </summary>
			public override void Update(AnimationSystem animation) {
				float value = Mathf.Clamp(blendParam.blendValue, blendValueRangeMin, blendValueRangeMax);
				float prev = children[0].threshold;
				float t = 1f;
				int foundIndex = currentIndex;
				for (int i = 1, count = children.Count; i < count; ++i) {
					float next = children[i].threshold;

					if (prev <= value && value <= next) {
						if (next > prev) {
							t = (value - prev) / (next - prev);
						}
						foundIndex = i - 1;
						break;
					}
					prev = next;
				}

				if (foundIndex == currentIndex) {
					SetWeight(children[foundIndex].stateNameHash, 1f - t, animation);
					SetWeight(children[foundIndex+1].stateNameHash, t, animation);
				} else {
					// When the active pair moves, the weights of old children that are not in the
					// new pair are cleared. Moving down one step drops only the old upper child,
					// because the old lower child becomes the new upper one. Moving up one step
					// drops only the old lower child, and a larger jump clears both.
					if (foundIndex == currentIndex - 1) {
						SetWeight(children[currentIndex + 1].stateNameHash, 0f, animation);
					} else if (foundIndex == currentIndex + 1) {
						SetWeight(children[currentIndex + 0].stateNameHash, 0f, animation); //cur
					} else {
						SetWeight(children[currentIndex + 0].stateNameHash, 0f, animation); //cur
						SetWeight(children[currentIndex + 1].stateNameHash, 0f, animation); //next
					}
					SetWeight(children[foundIndex + 0].stateNameHash, 1f - t, animation);
					SetWeight(children[foundIndex + 1].stateNameHash, t, animation);
					currentIndex = foundIndex;
				}
			}
			
		}
		
		private class BlendTreeSimpleDirectional2D : BlendTreeBase {
			public BlendTreeSimpleDirectional2D(List<BlendTreeChild> inChildren, BlendParameter inBlendParam1, BlendParameter inBlendParam2) {
				children = inChildren;
			}

			public override void Init() {
			}
			
			public override void SetForceUpdate() {
			}

			public override void Update(AnimationSystem animation) {
			}
		}

		private class BlendTreeFreeformDirectional2D : BlendTreeBase {
			public BlendTreeFreeformDirectional2D(List<BlendTreeChild> inChildren, BlendParameter inBlendParam1, BlendParameter inBlendParam2) {
				children = inChildren;
			}
			
			public override void Init() {
			}
			
			public override void SetForceUpdate() {
			}
			
			public override void Update(AnimationSystem animation) {
			}
		}

		private class BlendTreeFreeformCartesian2D : BlendTreeBase {
			public BlendTreeFreeformCartesian2D(List<BlendTreeChild> inChildren, BlendParameter inBlendParam1, BlendParameter inBlendParam2) {
				children = inChildren;
			}
			
			public override void Init() {
			}

			public override void SetForceUpdate() {
			}

			public override void Update(AnimationSystem animation) {
			}
		}

		/// <summary>
		/// Weights child i by blendParams[i], clamped to 0..1. The two lists are paired by index as
		/// CreateBlendTree fills them. A weight is written only when that parameter's IsChanged
		/// reports true.
		/// </summary>
		private class BlendTreeDirect : BlendTreeBase {
			List<BlendParameter> blendParams;

			public BlendTreeDirect(List<BlendTreeChild> inChildren, List<BlendParameter> inBlendParams) {
				children = inChildren;
				blendParams = inBlendParams;
			}
			
			public override void Init() {
			}
			
			public override void SetForceUpdate() {
				for (int i = 0, count = blendParams.Count; i < count; ++i) {
					blendParams[i].SetForceUpdate();
				}
			}
			
			public override void Update(AnimationSystem animation) {
				for (int i = 0, count = children.Count; i < count; ++i) {
					if (blendParams[i].IsChanged()) {
						float weight = Mathf.Clamp01(blendParams[i].blendValue);
						SetWeight(children[i].stateNameHash, weight, animation);
					}
				}
			}
		}
		
		AnimationSystem animation;
		
		const int BlendTreeMotionLayer = 1;
		
		List<BlendTreeBase> blendTrees;
		
		BlendParameter[] blendParams;
		
		bool enabled;

		public AnimationPlayableGraph() {
		}

		public void Create(AnimationPlayableList animPlayableList, AnimationSystem inAnimation) { 
			animation = inAnimation;
			
			CreateBlendParam(animPlayableList);
			CreateBlendTree(animPlayableList);

			enabled = true;
		}
		
		/// <summary>
		/// Does nothing unless Create has set animation. Every tree still flagged enabled has its
		/// children reset. Clearing enabled makes any later Update return at once.
		/// </summary>
		public void Destroy() {
			if (animation != null) {
				enabled = false;
				
				for (int j = 0, count = blendTrees.Count; j < count; ++j) {
					BlendTreeBase b = blendTrees[j];
					if (b.IsEnabled()) {
						b.SetEnabled(false, animation);
					}
				}
				blendTrees = null;
				
				animation = null;
			}
		}

		/// <summary>
		/// Trees update before PostUpdate, so IsChanged compares this frame's values with the
		/// values last processed. In the reverse order, a direct tree would never see a change.
		/// </summary>
		public void Update() {
			if (!enabled) {
				return;
			}
			if (animation != null) {
				for (int i = 0, count = blendTrees.Count; i < count; ++i) {
					BlendTreeBase b = blendTrees[i];
					if (b.IsEnabled()) {
						b.Update(animation);
					}
				}
				for (int i = 0; i < blendParams.Length; ++i) {
					blendParams[i].PostUpdate();
				}
			}
		}
		
		[Conditional("_DEBUG")]
		public void Dump(string tag) {
			
		}
		
		/// <summary>
		/// Creates two parameters, indexed by the integer value of AnimationBlendParameterType.
		/// GetBlendParam and SetBlendParam index this array directly, so only type values 0 and 1
		/// fit.
		/// </summary>
		void CreateBlendParam(AnimationPlayableList animPlayableList) {
			blendParams = new BlendParameter[2];

			for (int i = 0; i < blendParams.Length; ++i) {
				AnimationBlendParameterType blendParamType = (AnimationBlendParameterType)i;
				
				var blendParam = new BlendParameter(blendParamType);
				blendParam.blendValue = 0.0f;

				blendParams[i] = blendParam;
			}
		}
		
		/// <summary>
		/// A new tree starts whenever the id, tree type or either parameter type differs from the
		/// record that started the current tree. Example: records (id 1, Simple1D), (1, Simple1D),
		/// (2, Direct) produce two trees with up to two children and one child. A record with an
		/// unlisted tree type builds no tree.
		/// </summary>
		void CreateBlendTree(AnimationPlayableList animPlayableList) {
			
			if (blendTrees == null) {
				blendTrees = new List<BlendTreeBase>();
			} else {
				blendTrees.Clear();
			}
			
			List<BlendTreeChild> children = null;
			List<BlendParameter> blendParams = null;

			AnimationPlayableData lastDatas = null;
			
			for (int i = 0; i < animPlayableList.records.Length; ++i) {
				AnimationPlayableData data = animPlayableList.records[i];
				if (lastDatas == null || lastDatas.id != data.id || lastDatas.blendTreeType != data.blendTreeType || lastDatas.blendParamType1 != data.blendParamType1 || lastDatas.blendParamType2 != data.blendParamType2) {
					lastDatas = data;
					children = new List<BlendTreeChild>();
					blendParams = null;
					
					BlendTreeBase blendTree;
					switch(data.blendTreeType) {
					case AnimationBlendTreeType.Simple1D: 
						blendTree = new BlendTreeSimple1D(children, GetBlendParam(data.blendParamType1));
						break;
					
					case AnimationBlendTreeType.SimpleDirectional2D:
						blendTree = new BlendTreeSimpleDirectional2D(children, GetBlendParam(data.blendParamType1), GetBlendParam(data.blendParamType2));
						break;
					
					case AnimationBlendTreeType.FreeformDirectional2D:
						blendTree = new BlendTreeFreeformDirectional2D(children, GetBlendParam(data.blendParamType1), GetBlendParam(data.blendParamType2));
						break;
					
					case AnimationBlendTreeType.FreeformCartesian2D:
						blendTree = new BlendTreeFreeformCartesian2D(children, GetBlendParam(data.blendParamType1), GetBlendParam(data.blendParamType2));
						break;
					
					case AnimationBlendTreeType.Direct:
						blendParams = new List<BlendParameter>();
						blendTree = new BlendTreeDirect(children, blendParams);
						break;
					
					default: continue;
					}
					
					blendTree.blendTreeId = data.id;
					
					blendTrees.Add(blendTree);
				}
				
				if (children == null) {
					continue;
				}
				
				// A record adds a child only when its animation group is found. The child uses the
				// group's first animation hash and the record's position.
				AnimationGroupData animGroupData = animation.SearchAnimationGroup(data.animGroupId);
				if (animGroupData != null) {
					var child = new BlendTreeChild();
					
					child.stateNameHash = animGroupData.animNameHashes[0];
					child.position = data.position;
					
					children.Add(child);
				}
				
				// For a direct tree, each record adds its first parameter type as the weight
				// source for the matching child.
				if (blendParams != null) {
					blendParams.Add(GetBlendParam(data.blendParamType1));
				}
			}
			
			// Init runs only after every child has been added, because the one-dimensional tree
			// reads the first and last thresholds there.
			for (int i = 0, count = blendTrees.Count; i < count; ++i) {
				blendTrees[i].Init();
			}
		}

		/// <summary>
		/// Touches only trees whose own flag is set, re-applying or removing their children without
		/// changing that flag. Walks blendTrees, so it needs Create first and no Destroy since.
		/// </summary>
		public void SetEnabled(bool b) {
            enabled = b;

			if (enabled) {
				for (int j = 0, count = blendTrees.Count; j < count; ++j) {
					BlendTreeBase b2 = blendTrees[j];
					if (b2.IsEnabled()) {
						b2.EnableChildren(animation);
					}
				}
			} else {
				for (int j = 0, count = blendTrees.Count; j < count; ++j) {
					BlendTreeBase b2 = blendTrees[j];
					if (b2.IsEnabled()) {
						b2.DisableChildren(animation);
					}
				}
			}
		}

		/// <summary>
		/// While the graph is enabled, the change takes effect at once. While it is disabled, only
		/// the flag is stored, and the next SetEnabled(true) enables that tree's children. Every
		/// tree sharing the id is affected.
		/// </summary>
		public void SetEnabled(int blendTreeId, bool b) {
			if (enabled) {
				for (int j = 0, count = blendTrees.Count; j < count; ++j) {
					BlendTreeBase b2 = blendTrees[j];
					if (b2.blendTreeId == blendTreeId) {
						b2.SetEnabled(b, animation);
					}
				}
			} else {
				for (int j = 0, count = blendTrees.Count; j < count; ++j) {
					BlendTreeBase b2 = blendTrees[j];
					if (b2.blendTreeId == blendTreeId) {
						b2.SetEnableReserve(b, animation);
					}
				}
			}
		}
		
		BlendParameter GetBlendParam(AnimationBlendParameterType blendParamType) {
			return blendParams[(int)blendParamType];
		}
		
		/// <summary>
		/// Ignored before Create. Trees read the new value on the next Update.
		/// </summary>
		public void SetBlendParam(AnimationBlendParameterType blendParamType, float blendValue) {
			if (blendParams == null) {
				return;
			}
			blendParams[(int)blendParamType].blendValue = blendValue;
		}
	}
}
