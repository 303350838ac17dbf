/*
 * Holds two in-game tuning floats for one orientation, camera zoom defaulting to 0 and input
 * multiplier defaulting to 1; Write skips each at its default, so an absent key reads back the
 * same.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DeviceUiScreenOrientationConfig : RakshaItem {
		[DefaultValue(0f)]
		public float inGameCameraZoom = 0f;
		[DefaultValue(1f)]
		public float inGameInputMultiplier = 1f;
		
		public DeviceUiScreenOrientationConfig() {
		}
		
		public DeviceUiScreenOrientationConfig(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					inGameCameraZoom = _input.ReadFloat();
					break;
				case 2:
					inGameInputMultiplier = _input.ReadFloat();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(inGameCameraZoom != 0f) _output.Write(1, inGameCameraZoom);
			// An input multiplier of 0 is written, since only 1 is skipped.
			if(inGameInputMultiplier != 1f) _output.Write(2, inGameInputMultiplier);
		}
	}
}
