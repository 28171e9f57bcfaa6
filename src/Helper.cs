/*
 * Shared utilities for noise, randomness and sprites. All random numbers come from a single
 * System.Random seeded with 0, so every run draws the same sequence, and any change to the order
 * of draws elsewhere changes all later results. getHexaSprite recolours the default hex texture,
 * swapping each pixel whose red exceeds 0.9 for the given colour, and caches the sprite per
 * colour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Helper
{
	public static Vector2 perlinOffset = new Vector2(0, 0);

	public static Vector2 perlinCoeff = new Vector2(1, 1);

	static Texture2D defaultTexture = loadTexture("Assets/Biomes/default.png");
	static Dictionary<Color, Sprite> colorSpriteCache = new Dictionary<Color, Sprite>();

	static System.Random rand = new System.Random(0);

	public Helper()
	{
	}

	public static float getPerlinValue(Vector2 point, Vector2 localOffset)
	{
		return getPerlinValue(point.x, point.y, localOffset);
	}

	public static float getPerlinValue(float x, float y, Vector2 localOffset)
	{
		// Scales by perlinCoeff, then adds the global and per-call offsets, so distinct local
		// offsets sample separate parts of one noise field.
		return Mathf.PerlinNoise(x * perlinCoeff.x + perlinOffset.x + localOffset.x, y * perlinCoeff.y + perlinOffset.y + localOffset.y);
	}

	/// <summary>
	/// Returns null when the file is missing or cannot be decoded; LoadImage replaces the 2x2
	/// placeholder size with the image's own.
	/// </summary>
	public static Texture2D loadTexture(string file)
	{
		if (File.Exists(file))
		{
			Texture2D Tex2D = new Texture2D(2, 2);
			if (Tex2D.LoadImage(File.ReadAllBytes(file)))
			{
				return Tex2D;
			}
		}
		return null;
	}

	public static Color getColorVariation(Color source)
	{
		return new Color(Mathf.Clamp01(source.r + (getRandom() - 0.5f) / 3),
						 Mathf.Clamp01(source.g + (getRandom() - 0.5f) / 3),
						 Mathf.Clamp01(source.b + (getRandom() - 0.5f) / 3));
	}

	public static Sprite loadSprite(string file)
	{
		Texture2D Tex2D = loadTexture(file);
		// Pivot at the bottom-left corner, 1000 pixels per unit.
		return Sprite.Create(Tex2D, new Rect(0, 0, Tex2D.width, Tex2D.height), new Vector2(0, 0), 1000);
	}

	public static Sprite spriteFromTexture(Texture2D tex)
	{
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), 1000);
	}

	public static Sprite getHexaSprite(Color color)
	{
		if (colorSpriteCache.ContainsKey(color))
		{
			return colorSpriteCache[color];
		}
		// Works on a copy so the shared default texture keeps its red areas for later colours.
		Texture2D newTex = new Texture2D(defaultTexture.width, defaultTexture.height, defaultTexture.format, defaultTexture.mipmapCount > 1);
		Graphics.CopyTexture(defaultTexture, newTex);

		// Replaces all the red with the color
		Color[] pixels = newTex.GetPixels();
		for (int i = 0; i < pixels.Length; i++)
		{
			if (pixels[i].r > 0.9f)
			{
				pixels[i] = color;
			}
		}
		newTex.SetPixels(pixels);
		newTex.Apply();

		Sprite sprite = spriteFromTexture(newTex);
		colorSpriteCache[color] = sprite;
		return sprite;
	}

	public static float getRandom()
	{
		return (float)rand.NextDouble();
	}

	public static float getNormalRandom()
	{
		// Box-Muller transform; 1 minus the draw, taken in double, keeps u1 above 0 so Log stays finite.
		float u1 = (float)(1.0 - rand.NextDouble());
		float u2 = 1.0f - (float)rand.NextDouble();
		return Mathf.Sqrt(-2.0f * Mathf.Log(u1)) * Mathf.Sin(2.0f * Mathf.PI * u2);
	}
}
