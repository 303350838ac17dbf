using System;
using UnityEngine;

public static class TextureUtils
{
	/// <summary>
	/// Puts the livery texture and its three tint colours on the material.
	/// </summary>
	public static void UpdateCustomMaterial(Material material, Texture texture, Color colour1, Color colour2, Color colour3)
	{
		material.SetTexture(VehicleSpriteUtil.LiveryTexture, texture);
		material.SetColor(VehicleSpriteUtil.Colour1, colour1);
		material.SetColor(VehicleSpriteUtil.Colour2, colour2);
		material.SetColor(VehicleSpriteUtil.Colour3, colour3);
	}

	/// <summary>
	/// A new texture with the colour of colorTexture and, as alpha, the grey level (red channel) of
	/// alphaTexture times alphaScale, sampled at the same relative position.
	/// </summary>
	public static Texture2D CombineTexture2D(Texture2D colorTexture, Texture2D alphaTexture, float alphaScale)
	{
		Color[] colors = colorTexture.GetPixels();
		Color[] alphas = alphaTexture.GetPixels();
		for (int y = 0; y < colorTexture.height; y++)
		{
			int alphaY = y * alphaTexture.height / colorTexture.height;
			for (int x = 0; x < colorTexture.width; x++)
			{
				int alphaX = x * alphaTexture.width / colorTexture.width;
				colors[y * colorTexture.width + x].a = alphas[alphaY * alphaTexture.width + alphaX].r * alphaScale;
			}
		}

		Texture2D combined = new Texture2D(colorTexture.width, colorTexture.height, TextureFormat.RGBA32, false, false);
		combined.SetPixels(colors);
		combined.Apply();
		return combined;
	}
}
