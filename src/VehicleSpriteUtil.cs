using System;
using com.torvinex.pangolin.config;
using UnityEngine;

/// <summary>
/// Puts a vehicle's, drone's or weapon's livery texture and colours on its sprite material.
/// </summary>
public static class VehicleSpriteUtil
{
	/// <summary>
	/// Livery and specular textures of a drone or weapon.
	/// </summary>
	public static void SetupColours(SpriteRenderer sprite, VehicleColors colors)
	{
		SetupColours(sprite.material, Load(colors.Livery), Load(colors.Specular), Color.white, Color.white, Color.white);
	}

	public static void SetupColours(UnityEngine.UI.Image image, VehicleColors colors)
	{
		SetupColours(image.material, Load(colors.Livery), Load(colors.Specular), Color.white, Color.white, Color.white);
	}

	/// <summary>
	/// A vehicle's sprite: the mask of its livery (the template's first livery, as LiverySlot has
	/// no other slot) and its specular texture, untinted. The skin is not drawn on the material.
	/// </summary>
	public static void SetupColours(SpriteRenderer sprite, VehicleTemplate template, string skin, LiverySlot livery)
	{
		int slot = (int)livery;
		Texture mask = slot < template.liveries.Length ? Load(template.liveries[slot].mask) : null;
		SetupColours(sprite.material, mask, Load(template.specular), Color.white, Color.white, Color.white);
	}

	/// <summary>
	/// Sets the livery and specular textures and the three tint colours on the material.
	/// </summary>
	public static void SetupColours(Material material, Texture livery, Texture specular, Color colour1, Color colour2, Color colour3)
	{
		material.SetTexture(LiveryTexture, livery);
		material.SetTexture(SpecularTexture, specular);
		material.SetColor(Colour1, colour1);
		material.SetColor(Colour2, colour2);
		material.SetColor(Colour3, colour3);
	}

	public const string LiveryTexture = "_LiveryTex";
	public const string SpecularTexture = "_SpecularTex";
	public const string Colour1 = "_Colour1";
	public const string Colour2 = "_Colour2";
	public const string Colour3 = "_Colour3";

	private static Texture Load(string path)
	{
		return string.IsNullOrEmpty(path) ? null : ResourceCache.Load<Texture>(path);
	}
}
