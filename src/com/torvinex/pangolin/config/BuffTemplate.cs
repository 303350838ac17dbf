using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class BuffTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(BuffLifetimeType.Permanent)]
		public BuffLifetimeType lifeTimeType = BuffLifetimeType.Permanent;
		[DefaultValue("")]
		public string effect = string.Empty;
		[DefaultValue(false)]
		public bool invulnerable = false;
		[DefaultValue(false)]
		public bool screenWipe = false;
		[DefaultValue(MissionTagType.Not_Available)]
		public MissionTagType missionTag = MissionTagType.Not_Available;
		
		public BuffTemplate() {
		}
		
		public BuffTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					lifeTimeType = (BuffLifetimeType)_input.ReadUint();
					break;
				case 3:
					effect = _input.ReadString();
					break;
				case 4:
					invulnerable = _input.ReadBool();
					break;
				case 5:
					screenWipe = _input.ReadBool();
					break;
				case 6:
					missionTag = (MissionTagType)_input.ReadUint();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(lifeTimeType != BuffLifetimeType.Permanent) _output.Write(2, (uint)lifeTimeType);
			if(!string.IsNullOrEmpty(effect)) _output.Write(3, effect);
			if(invulnerable != false) _output.Write(4, invulnerable);
			if(screenWipe != false) _output.Write(5, screenWipe);
			if(missionTag != MissionTagType.Not_Available) _output.Write(6, (uint)missionTag);
		}
	}
}
