// A stand-in for the Unity engine: textures and sprites, with only the members that the scripts
// and the start call. PNG files are decoded with StbImageSharp; nothing renders.
using System;
using StbImageSharp;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGBA32
	}

	public class Texture2D : Object
	{
		internal Color[] pixels;
		public int width;
		public int height;
		public TextureFormat format = TextureFormat.RGBA32;
		public int mipmapCount = 1;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
			format = textureFormat;
		}

		/// <summary>
		/// Replaces the size and pixels with those of the PNG; false when it does not decode.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			ImageResult image;
			try
			{
				image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlue);
			}
			catch (Exception)
			{
				return false;
			}
			width = image.Width;
			height = image.Height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = new Color(image.Data[3 * i] / 255f, image.Data[3 * i + 1] / 255f, image.Data[3 * i + 2] / 255f);
			}
			return true;
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			pixels = (Color[])colors.Clone();
		}

		public void Apply()
		{
		}
	}

	public static class Graphics
	{
		public static void CopyTexture(Texture2D src, Texture2D dst)
		{
			dst.SetPixels(src.pixels);
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture };
		}
	}
}
