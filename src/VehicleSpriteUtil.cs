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
		throw new NotImplementedException();
	}

	public static void SetupColours(UnityEngine.UI.Image image, VehicleColors colors)
	{
		throw new NotImplementedException();
	}

	public static void SetupColours(SpriteRenderer sprite, VehicleTemplate template, string skin, LiverySlot livery)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Sets the livery and specular textures and the three tint colours on the material.
	/// </summary>
	public static void SetupColours(Material material, Texture livery, Texture specular, Color colour1, Color colour2, Color colour3)
	{
		throw new NotImplementedException();
	}
}
