namespace Briletro
{
	/// <summary>
	/// Work a model runs on its skeleton after animation each frame (physics bones, a rider
	/// traced onto its mount...). The model calls SkeletalUpdate on each enabled controller it
	/// holds (ModelObject.AddSkeletalController).
	/// </summary>
	public class SkeletalController
	{
		private bool _enabled = true;
		private Skeleton _skeleton;

		public void SetEnabled(bool enabled)
		{
			_enabled = enabled;
		}

		public bool IsEnabled()
		{
			return _enabled;
		}

		public void SetSkeleton(Skeleton skeleton)
		{
			_skeleton = skeleton;
		}

		public Skeleton GetSkeleton()
		{
			return _skeleton;
		}

		public virtual void SkeletalUpdate()
		{
		}
	}
}
