/*
 * Fills a RawImage's rect with copies of its texture laid out in a grid, built from the top-left
 * corner rightward and then down; the last row and column may extend past the rect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class TileRawImage : RawImage
	{
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			Texture mainTexture = base.mainTexture;
			if (mainTexture == null)
			{
				return;
			}
			Rect pixelAdjustedRect = base.GetPixelAdjustedRect();
			Vector4 outerUV = new Vector4(pixelAdjustedRect.x, pixelAdjustedRect.y, pixelAdjustedRect.x + pixelAdjustedRect.width, pixelAdjustedRect.y + pixelAdjustedRect.height);
			Rect uvRect = base.uvRect;
			Vector2 uvMin = new Vector2(uvRect.xMin, uvRect.yMin);
			Vector2 uvMax = new Vector2(uvRect.xMax, uvRect.yMax);
			// Tile size is the uvRect's share of the texture's pixel size, so a uvRect 0.5 wide on
			// a 200-pixel texture gives tiles 100 units wide.
			float scaledWidth = (uvMax.x - uvMin.x) * (float)mainTexture.width;
			float scaledHeight = (uvMax.y - uvMin.y) * (float)mainTexture.height;
			float tileWidth = scaledWidth;
			float tileHeight = scaledHeight;
			// Counts are rounded up, so a 250-wide rect with 100-wide tiles gets 3 columns
			// overhanging by 50.
			int columns = Mathf.CeilToInt(pixelAdjustedRect.width / tileWidth);
			int rows = Mathf.CeilToInt(pixelAdjustedRect.height / tileHeight);
			float startX = outerUV.x;
			// Rows hang from the rect's top edge, so any overhang of the last row falls below the
			// bottom.
			float startY = outerUV.w - tileHeight;
			float endX = startX + tileWidth;
			float endY = startY + tileHeight;
			Vector2 pos0 = new Vector2(startX, startY);
			Vector2 pos = new Vector2(endX, endY);
			Color32 color = base.color;
			vh.Clear();
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns; j++)
				{
					// Every quad gets the same uvMin to uvMax range, so each tile shows the whole
					// uvRect region.
					LegacyUIImage.AddQuad(vh, pos0, pos, color, uvMin, uvMax);
					pos0.x += tileWidth;
					pos.x += tileWidth;
				}
				// Return to the left edge and step one tile down for the next row.
				pos0.x = startX;
				pos0.y -= tileHeight;
				pos.x = endX;
				pos.y -= tileHeight;
			}
		}
	}
}
