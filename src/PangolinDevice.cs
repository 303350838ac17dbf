/*
 * Picks a UI configuration from the game config data for the current device. The device model is
 * read once, from Android's Build.MODEL or else Unity's SystemInfo, and cached in a static field.
 * GetUIConfig returns the first entry whose id matches the requested id or whose model list
 * contains that model.
 */
using com.torvinex.pangolin.config;
using System;
using UnityEngine;

public class PangolinDevice
{
	private static string _model;

	public static DeviceUiConfig GetUIConfig(string desiredId = null)
	{
		DeviceUiConfig[] deviceModelUI = GameConfigHandler.Instance.Data.DeviceModelUI;
		// With no entries, the method returns null before the device model is read.
		if (deviceModelUI == null || deviceModelUI.Length == 0)
		{
			return null;
		}
		string model = Model;
		foreach (com.torvinex.pangolin.config.DeviceUiConfig deviceUiConfig in deviceModelUI)
		{
			// Entries are checked in order, so an earlier entry that matches by model wins over a
			// later one that matches by id.
			if (!string.IsNullOrEmpty(desiredId) && desiredId == deviceUiConfig.id)
			{
				return deviceUiConfig;
			}
			if (ArrayUtils.IndexOf<string>(deviceUiConfig.deviceModels, model) != -1)
			{
				return deviceUiConfig;
			}
		}
		return null;
	}

	public static DeviceUiConfig GetUiConfig()
	{
		return GetUIConfig(null);
	}

	public static string Model
	{
		get
		{
			if (_model == null)
			{
				try
				{
					AndroidJavaClass buildClass = new AndroidJavaClass("android.os.Build");
					_model = buildClass.GetStatic<string>("MODEL");
				}
				catch (Exception)
				{
				}

				// This runs only when the Android Build.MODEL lookup did not yield a value.
				if (_model == null)
				try
				{
					_model = SystemInfo.deviceModel;
				}
				catch (Exception)
				{
					_model = "unknown";
				}
			}
			return _model;
		}
	}
}
