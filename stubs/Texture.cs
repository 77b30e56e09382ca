// Stand-in for the game engine's colours and textures (UnityEngine): a Texture2D holds Color32
// pixels with y = 0 at the bottom row; PNG files are read and written with StbImageSharp and
// StbImageWriteSharp. A Sprite is a texture and a rectangle of it.
using System;
using System.Globalization;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);

		/// <summary>
		/// Exact per channel; Unity's == allows a small tolerance.
		/// </summary>
		public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;

		public static bool operator !=(Color a, Color b) => !(a == b);

		public override bool Equals(object o) => o is Color c && this == c;

		public override int GetHashCode() => (this.r, this.g, this.b, this.a).GetHashCode();

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

		public static implicit operator Color32(Color c) => new Color32((byte)(Mathf.Clamp01(c.r) * 255f + 0.5f), (byte)(Mathf.Clamp01(c.g) * 255f + 0.5f), (byte)(Mathf.Clamp01(c.b) * 255f + 0.5f), (byte)(Mathf.Clamp01(c.a) * 255f + 0.5f));
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class ColorUtility
	{
		public static string ToHtmlStringRGBA(Color color)
		{
			Color32 c = color;
			return $"{c.r:X2}{c.g:X2}{c.b:X2}{c.a:X2}";
		}

		// "#RRGGBB" or "#RRGGBBAA"; false, with clear, for anything else.
		public static bool TryParseHtmlString(string html, out Color color)
		{
			color = default;
			string hex = html.TrimStart('#');
			if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, null, out uint v))
			{
				return false;
			}
			if (hex.Length == 6)
			{
				v = (v << 8) | 0xFF;
			}
			color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
			return true;
		}
	}

	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum SpriteMeshType
	{
		FullRect,
		Tight
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public Rect rect;

		public Vector2 pivot;

		/// <summary>
		/// pixelsPerUnit, extrude and meshType are ignored here; Unity uses them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float v) => v < 0f ? 0f : (v > 1f ? 1f : v);
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		private Color32[] pixels;

		public FilterMode filterMode;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			this.pixels = new Color32[width * height];
		}

		public void SetPixel(int x, int y, Color color) => this.pixels[y * this.width + x] = color;

		public Color32[] GetPixels32() => (Color32[])this.pixels.Clone();

		public void SetPixels32(Color32[] colors) => this.pixels = (Color32[])colors.Clone();

		/// <summary>
		/// Does nothing here; in Unity it uploads pixel changes to the GPU.
		/// </summary>
		public void Apply()
		{
		}

		// PNG rows run top to bottom; the texture's run bottom to top.
		internal byte[] FlippedBytes(byte[] data, bool toTexture)
		{
			byte[] result = new byte[this.width * this.height * 4];
			for (int y = 0; y < this.height; y++)
			{
				for (int x = 0; x < this.width; x++)
				{
					int png = ((this.height - 1 - y) * this.width + x) * 4;
					if (toTexture)
					{
						this.pixels[y * this.width + x] = new Color32(data[png], data[png + 1], data[png + 2], data[png + 3]);
					}
					else
					{
						Color32 c = this.pixels[y * this.width + x];
						result[png] = c.r;
						result[png + 1] = c.g;
						result[png + 2] = c.b;
						result[png + 3] = c.a;
					}
				}
			}
			return result;
		}
	}

	public static class ImageConversion
	{
		/// <summary>
		/// Always true here; Unity returns false for data it cannot decode.
		/// </summary>
		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			tex.width = image.Width;
			tex.height = image.Height;
			tex.SetPixels32(new Color32[image.Width * image.Height]);
			tex.FlippedBytes(image.Data, true);
			return true;
		}

		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WritePng(tex.FlippedBytes(null, false), tex.width, tex.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}
	}
}
