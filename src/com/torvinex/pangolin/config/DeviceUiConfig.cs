/*
 * Gives per-device UI settings: an id, the device model names it covers, and separate portrait and
 * landscape settings, each optional. GetOrientationConfig picks one of the two for a screen
 * orientation.
 */
using System.ComponentModel;
using UnityEngine;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DeviceUiConfig : RakshaItem {
		public string id = string.Empty;
		public string[] deviceModels = new string[] {};
		[DefaultValue(null)]
		public DeviceUiScreenOrientationConfig portrait = null;
		[DefaultValue(null)]
		public DeviceUiScreenOrientationConfig landscape = null;
		
		public DeviceUiConfig() {
		}
		
		public DeviceUiConfig(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					deviceModels = _input.ReadStrings();
					break;
				case 3:
					portrait = (DeviceUiScreenOrientationConfig)_input.ReadObject(typeof(DeviceUiScreenOrientationConfig));
					break;
				case 4:
					landscape = (DeviceUiScreenOrientationConfig)_input.ReadObject(typeof(DeviceUiScreenOrientationConfig));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			// The model list is written even when empty, like the id.
			_output.Write(2, deviceModels);
			if(portrait != null) _output.Write(3, portrait, encodeType:true);
			if(landscape != null) _output.Write(4, landscape, encodeType:true);
		}
	}

	public static class DeviceUiConfigExtensions {
		/// <summary>
		/// Called on PangolinDevice.GetUIConfig(), which is null for a device with no entry; that
		/// device has no orientation config and the callers keep their defaults.
		/// </summary>
		public static DeviceUiScreenOrientationConfig GetOrientationConfig(this DeviceUiConfig config, ScreenOrientation orientation) {
			// A null config yields null here instead of throwing, since an extension method can be
			// called on a null reference.
			if (config == null) {
				return null;
			}
			// Portrait and PortraitUpsideDown pick portrait; every other value, including the
			// landscape ones and AutoRotation, picks landscape, and either field may itself be
			// null.
			return (orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown) ? config.portrait : config.landscape;
		}
	}
}
