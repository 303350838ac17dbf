/*
 * Describes a chest by id, type, open sprite and a list of reward ids; the Rewards property turns
 * those ids into Reward objects through GameConfig's chest item lookup and keeps them in _Rewards.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class ChestTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(ChestType.All)]
		public ChestType chestType = ChestType.All;
		[DefaultValue("")]
		public string ChestOpenSprite = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private Reward[] _Rewards;
		public string[] Rewards_id = new string[] {};
		
		public ChestTemplate() {
		}
		
		public ChestTemplate(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public Reward[] Rewards {
			get {
				// The lookup runs only while the cache is null, so assigning Rewards_id directly
				// after the first read keeps the old array; assign Rewards to change both.
				if(_Rewards == null) {
					_Rewards = GetDb<com.torvinex.pangolin.config.GameConfig>().GetChestTemplateItemsList(Rewards_id);
				}
				return _Rewards;
			}
			set {
				Rewards_id = _GetListIds<Reward>(value, (o) => o.Id);
				_Rewards = value;
			}
		}

		public Reward[] GetRewards() {
			return Rewards;
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					chestType = (ChestType)_input.ReadUint();
					break;
				case 3:
					ChestOpenSprite = _input.ReadString();
					break;
				case 4:
					Rewards_id = _input.ReadStrings();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			// Normal and Standard share All's value, so they are omitted too.
			if(chestType != ChestType.All) _output.Write(2, (uint)chestType);
			if(!string.IsNullOrEmpty(ChestOpenSprite)) _output.Write(3, ChestOpenSprite);
			_output.Write(4, Rewards_id);
		}
	}
}
