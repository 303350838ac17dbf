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

		public DeviceUiScreenOrientationConfig GetOrientationConfig(ScreenOrientation orientation) {
			return (orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown) ? portrait : landscape;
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
			_output.Write(2, deviceModels);
			if(portrait != null) _output.Write(3, portrait, encodeType:true);
			if(landscape != null) _output.Write(4, landscape, encodeType:true);
		}
	}
}
