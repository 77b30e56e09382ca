// Stand-in for the game engine's colours and textures (UnityEngine): a Texture2D holds Color32
// pixels with y = 0 at the bottom row; PNG files are read and written with StbImageSharp and
// StbImageWriteSharp.
using System.IO;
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

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			this.pixels = new Color32[width * height];
		}

		public void SetPixel(int x, int y, Color color) => this.pixels[y * this.width + x] = color;

		public Color32[] GetPixels32() => (Color32[])this.pixels.Clone();

		public void SetPixels32(Color32[] colors) => this.pixels = (Color32[])colors.Clone();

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
