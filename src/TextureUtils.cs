using System;
using UnityEngine;

public static class TextureUtils
{
	/// <summary>
	/// Puts the livery texture and its three tint colours on the material.
	/// </summary>
	public static void UpdateCustomMaterial(Material material, Texture texture, Color colour1, Color colour2, Color colour3)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// A new texture with the colour of colorTexture and the alpha of alphaTexture times alphaScale.
	/// </summary>
	public static Texture2D CombineTexture2D(Texture2D colorTexture, Texture2D alphaTexture, float alphaScale)
	{
		throw new NotImplementedException();
	}
}
