// Stand-in of the Unity engine, written from the callers in src/: the UI graphics (Graphic, MaskableGraphic,
// RawImage, Text) with VertexHelper. They hold their state; nothing renders.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract partial class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get => m_Color; set => m_Color = value; }
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set => m_Material = value; }
		/// <summary>
		/// Null here; Unity's Graphic returns the default canvas material, so in this stub material
		/// is null when nothing is set.
		/// </summary>
		public virtual Material defaultMaterial => null;
		public virtual Material materialForRendering => material;
		public virtual Texture mainTexture => null;
		public RectTransform rectTransform => transform as RectTransform;
		public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();
		public Canvas canvas
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Canvas c = t.GetComponent<Canvas>();
					if (c != null && c.isActiveAndEnabled) return c;
				}
				return null;
			}
		}
		/// <summary>Draw order inside the canvas (later is on top); -1 when not under a canvas.</summary>
		public int depth => GraphicRaycaster.DepthOf(this);

		public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
		/// <summary>
		/// These three do nothing here; Unity's mark the graphic for a rebuild through the canvas
		/// update registry.
		/// </summary>
		public virtual void SetLayoutDirty() {}
		public virtual void SetVerticesDirty() {}
		public virtual void SetMaterialDirty() {}
		public virtual void SetNativeSize() {}
		public virtual void Rebuild() { var vh = new VertexHelper(); OnPopulateMesh(vh); }

		/// <summary>Fills the vertex buffer: a quad over the rect, in the graphic's colour.</summary>
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = GetPixelAdjustedRect();
			Color32 c = color;
			vh.Clear();
			vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0f, 0f));
			vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0f, 1f));
			vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1f, 1f));
			vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1f, 0f));
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}

		/// <summary>
		/// Always the plain rect here; Unity snaps it to pixels when the canvas is pixel perfect.
		/// </summary>
		public Rect GetPixelAdjustedRect() => rectTransform != null ? rectTransform.rect : Rect.zero;

		/// <summary>
		/// The point and camera are ignored here; Unity's also consults the ICanvasRaycastFilter
		/// components on the graphic and its parents.
		/// </summary>
		public virtual bool Raycast(Vector2 sp, Camera eventCamera) => isActiveAndEnabled;

		/// <summary>
		/// Both set the value at once here, ignoring duration and ignoreTimeScale, and
		/// CrossFadeColor ignores useAlpha; Unity tweens over the duration.
		/// </summary>
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { canvasRenderer?.SetColor(targetColor); }
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer?.SetAlpha(alpha); }
	}

	public abstract partial class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
		public bool isMaskingGraphic { get; set; }
	}

	public partial class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture { get => m_Texture; set { m_Texture = value; SetVerticesDirty(); } }
		public Rect uvRect { get => m_UVRect; set { m_UVRect = value; SetVerticesDirty(); } }
		// As Unity's: without a texture the raw image draws the white texture.
		public override Texture mainTexture => m_Texture != null ? m_Texture : Texture2D.whiteTexture;

		public override void SetNativeSize()
		{
			if (m_Texture == null) return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(m_Texture.width * uvRect.width, m_Texture.height * uvRect.height);
		}
	}

	public partial class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public bool alignByGeometry { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; } = HorizontalWrapMode.Wrap;
		public VerticalWrapMode verticalOverflow { get; set; } = VerticalWrapMode.Truncate;
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public TextGenerator cachedTextGenerator { get; } = new TextGenerator();

		/// <summary>An estimate from the character count and font size (no glyphs here): half an em per character.</summary>
		public virtual float preferredWidth
		{
			get
			{
				float widest = 0f;
				foreach (string line in PlainText().Split('\n')) widest = Math.Max(widest, line.Length * fontSize * 0.5f);
				return widest;
			}
		}
		public virtual float preferredHeight => PlainText().Split('\n').Length * fontSize * lineSpacing;

		string PlainText() => supportRichText ? System.Text.RegularExpressions.Regex.Replace(m_Text, "<[^>]*>", "") : m_Text;
	}

	public partial class VertexHelper : IDisposable
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();

		public VertexHelper() {}

		public int currentVertCount => m_Verts.Count;
		public int currentIndexCount => m_Indices.Count;

		public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Verts[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { m_Verts[i] = vertex; }
		public void AddVert(Vector3 position, Color32 color, Vector2 uv0) =>
			AddVert(new UIVertex { position = position, color = color, uv0 = uv0, normal = Vector3.back, tangent = new Vector4(1f, 0f, 0f, -1f) });
		public void AddVert(UIVertex v) => m_Verts.Add(v);
		public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
		public void AddUIVertexQuad(UIVertex[] verts)
		{
			int start = currentVertCount;
			for (int i = 0; i < 4; i++) AddVert(verts[i]);
			AddTriangle(start, start + 1, start + 2);
			AddTriangle(start + 2, start + 3, start);
		}
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in m_Indices) stream.Add(m_Verts[i]);
		}
		public void Dispose() => Clear();
	}
}
