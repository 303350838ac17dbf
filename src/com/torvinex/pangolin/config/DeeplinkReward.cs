/*
 * Maps a deep-link scheme reference to a chest reward: id, schemeRef and reward_id are serialized,
 * and the reward property resolves reward_id through GameConfig's chest lookup, caching the
 * ChestTemplate in _reward until _IsPropertyDirty reports it out of step with the id.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DeeplinkReward : RakshaItem {
		public string id = string.Empty;
		[DefaultValue("")]
		public string schemeRef = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private ChestTemplate _reward;
		[DefaultValue("")]
		public string reward_id = string.Empty;
		
		public DeeplinkReward() {
		}
		
		public DeeplinkReward(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public ChestTemplate reward {
			get {
				if (_IsPropertyDirty(_reward, reward_id)) {
					_reward = GetDb<com.torvinex.pangolin.config.GameConfig>().GetChestDatabaseById(reward_id);
				}
				return _reward;
			}
			set {
				// Setting null clears the id to empty, which Write omits; setting a chest stores
				// its id so the id and the cache stay in step.
				reward_id = value == null ? string.Empty : value.id;
				_reward = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					schemeRef = _input.ReadString();
					break;
				case 3:
					reward_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(!string.IsNullOrEmpty(schemeRef)) _output.Write(2, schemeRef);
			if(!string.IsNullOrEmpty(reward_id)) _output.Write(3, reward_id);
		}
	}
}
