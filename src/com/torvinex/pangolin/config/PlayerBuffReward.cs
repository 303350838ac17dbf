/*
 * A reward that names a player buff by id. The base Reward fields are written first, then this
 * class's id is nested under key 2, and the PlayerBuff property resolves the id to a template from
 * GameConfig.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class PlayerBuffReward : Reward {
		private bool _rwself;
		[JsonFx.Json.JsonIgnore]
		private PlayerBuffTemplate _PlayerBuff;
		[DefaultValue("")]
		public string PlayerBuff_id = string.Empty;
		
		public PlayerBuffReward() {
		}
		
		public PlayerBuffReward(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public PlayerBuffTemplate PlayerBuff {
			get {
				// Looks the template up again whenever the helper reports the cached object out of
				// step with PlayerBuff_id, for example after ReadKey sets a new id.
				if (_IsPropertyDirty(_PlayerBuff, PlayerBuff_id)) {
					_PlayerBuff = GetDb<com.torvinex.pangolin.config.GameConfig>().GetPlayerBuffTemplateById(PlayerBuff_id);
				}
				return _PlayerBuff;
			}
			set {
				PlayerBuff_id = value == null ? string.Empty : value.Id;
				_PlayerBuff = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						PlayerBuff_id = _input.ReadString();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 2) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(!string.IsNullOrEmpty(PlayerBuff_id)) _output.Write(1, PlayerBuff_id);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(2, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
