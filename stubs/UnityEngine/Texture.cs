// Stand-in of the Unity engine, written from the callers in src/: textures. They hold their size and settings;
// Texture2D keeps its pixels in memory. Nothing is drawn.
using System;

namespace UnityEngine
{
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, Default = 7, RHalf = 15, RFloat = 14 }

	public partial class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
	}

	public partial class Texture2D : Texture
	{
		Color[] m_pixels;
		static Texture2D s_white;

		/// <summary>A 4x4 white texture, as Unity's.</summary>
		public static Texture2D whiteTexture
		{
			get
			{
				if (s_white == null)
				{
					s_white = new Texture2D(4, 4);
					for (int i = 0; i < s_white.m_pixels.Length; i++) s_white.m_pixels[i] = Color.white;
				}
				return s_white;
			}
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false) {}
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) {}
		/// <summary>
		/// The mipChain and linear arguments are ignored here; Unity uses them to build mip levels
		/// and to pick the colour space.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
			m_pixels = new Color[Math.Max(0, width * height)];
		}

		public TextureFormat format { get; private set; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) m_pixels[y * width + x] = color;
		}
		public Color GetPixel(int x, int y)
		{
			// Coordinates past the edge are always clamped here; Unity clamps or repeats them
			// according to the texture's wrapMode.
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return m_pixels.Length > 0 ? m_pixels[y * width + x] : Color.clear;
		}
		/// <summary>
		/// These do nothing here, since the pixels live only in the array; Unity's Apply uploads
		/// them to the GPU.
		/// </summary>
		public void Apply() {}
		public void Apply(bool updateMipmaps) {}
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) {}
		//! Copies from the screen (or the active render texture); nothing is drawn, so the rect reads opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}
	}

	public static class ImageConversion
	{
		//! A real PNG (8-bit RGBA, one zlib stream) of the texture's pixels, bottom row last as Unity writes it.
		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			var raw = new System.IO.MemoryStream();
			for (int y = tex.height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < tex.width; x++)
				{
					Color32 c = tex.GetPixel(x, y);
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			var z = new System.IO.MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			var png = new System.IO.MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			var ihdr = new byte[13];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(ihdr, tex.width);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), tex.height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		static void Chunk(System.IO.Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(head, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head); s.Write(data);
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			var tail = new byte[4];
			System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(tail, ~crc);
			s.Write(tail);
		}
	}

	public partial class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) {}
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public static RenderTexture active { get; set; }

		public bool Create() => true;
		public void Release() {}
		public bool IsCreated() => true;
		public void MarkRestoreExpected() {}

		/// <summary>
		/// Each call makes a new texture here; Unity hands out pooled textures, and its
		/// ReleaseTemporary returns them to the pool instead of destroying them.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height, depthBuffer);
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);
		public static void ReleaseTemporary(RenderTexture temp) { if (temp) Object.DestroyImmediate(temp); }
	}
}
