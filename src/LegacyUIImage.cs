using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// The game's image graphic; holds the quad builder its tiled images share.
	/// </summary>
	public class LegacyUIImage : MaskableGraphic
	{
		/// <summary>
		/// Adds one quad from posMin to posMax (lower left to upper right) with the uv corners
		/// uvMin/uvMax, as two triangles over the four new vertices.
		/// </summary>
		public static void AddQuad(VertexHelper vertexHelper, Vector2 posMin, Vector2 posMax, Color32 color, Vector2 uvMin, Vector2 uvMax)
		{
			int startIndex = vertexHelper.currentVertCount;
			vertexHelper.AddVert(new Vector3(posMin.x, posMin.y, 0f), color, new Vector2(uvMin.x, uvMin.y));
			vertexHelper.AddVert(new Vector3(posMin.x, posMax.y, 0f), color, new Vector2(uvMin.x, uvMax.y));
			vertexHelper.AddVert(new Vector3(posMax.x, posMax.y, 0f), color, new Vector2(uvMax.x, uvMax.y));
			vertexHelper.AddVert(new Vector3(posMax.x, posMin.y, 0f), color, new Vector2(uvMax.x, uvMin.y));
			vertexHelper.AddTriangle(startIndex, startIndex + 1, startIndex + 2);
			vertexHelper.AddTriangle(startIndex + 2, startIndex + 3, startIndex);
		}
	}
}
