namespace Briletro
{
	/// <summary>
	/// FieldManager300 StereoCameraType
	/// カメラタイプ
	/// </summary>
	public enum FieldStereoCameraType
	{
		/// <summary>
		/// Members take implicit values 0 to 3 in declaration order; reordering them changes the
		/// number behind each camera type.
		/// </summary>
		None,
		VR2D,
		VR3D,
		Anaglyph,
	}
}
