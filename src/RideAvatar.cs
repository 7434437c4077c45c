using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The mount a rider sits on when the mount is part of the rider (its own ride look, not a
	/// separate character): its look id, the rider data of that look, its model and motions, and
	/// the place, rotation and move blend the main rider writes each frame for the passenger to
	/// copy.
	/// </summary>
	public class RideAvatar
	{
		public int avatarLookId;
		public RideCoordinateData rideCoordData;
		public ModelObject modelObject;
		public AnimationSystem animation;
		public AnimationResource animationResource = new AnimationResource();
		public AnimationPlayableGraph animPlayableGraph;
		public CharacterFootEffect footEffect;
		public float moveElapsedTime;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// Takes the loaded model, with an Animation component for its motions.
		/// </summary>
		public void InitModel(ModelObject model)
		{
			modelObject = model;
			Animation anim = model.GetComponent<Animation>();
			if (anim == null) {
				anim = model.gameObject.AddComponent<Animation>();
			}
			animation = new AnimationSystem(anim);
		}

		public bool IsModelReady()
		{
			return modelObject != null;
		}

		public bool IsMotionReady()
		{
			return animationResource.IsCommonMotionReady() && animationResource.IsAnimGroupReady();
		}

		public void ApplyAnimPlayableList(AnimationPlayableList animPlayableList)
		{
			animPlayableGraph = new AnimationPlayableGraph();
			animPlayableGraph.Create(animPlayableList, animation);
		}

		public void SetActive(bool active)
		{
			if (modelObject != null) {
				modelObject.gameObject.SetActive(active);
			}
		}

		/// <summary>
		/// Removes the model and its motions; the look stays.
		/// </summary>
		public void DestroyModel()
		{
			if (animPlayableGraph != null) {
				animPlayableGraph.Destroy();
				animPlayableGraph = null;
			}
			if (modelObject != null) {
				Object.Destroy(modelObject.gameObject);
				modelObject = null;
			}
			animation = null;
		}

		public void Destroy()
		{
			DestroyModel();
			animationResource.Unload();
			footEffect = null;
			rideCoordData = null;
		}
	}
}
