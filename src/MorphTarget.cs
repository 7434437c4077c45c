namespace Briletro
{
	/// <summary>
	/// One morph target (blend shape) of a shape, by index; MorphTarget(null, -1) stands for a
	/// morph the model does not have: it is not valid, reads 0 and ignores weights.
	/// Weights run 0..100.
	/// </summary>
	public class MorphTarget
	{
		private Shape _shape;
		private int _index;

		public MorphTarget(Shape shape, int index)
		{
			_shape = shape;
			_index = index;
		}

		public bool IsValid()
		{
			return _shape != null && _index >= 0;
		}

		public void SetWeight(float weight)
		{
			if (IsValid()) {
				_shape.SetMorphWeight(_index, weight);
			}
		}

		public float GetWeight()
		{
			return IsValid() ? _shape.GetMorphWeight(_index) : 0.0f;
		}
	}
}
