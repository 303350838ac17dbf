/*
 * Base of the reward types, read polymorphically like requirements: keys 2, 3 and 5 to 8 each
 * select a subtype in ReadAndCreate, while keys 1, 4, 10 and 11 hold the shared Id, quantity,
 * Weighting and chest id. ReadAndCreate picks the class, rewinds and reads the whole message into
 * it. The chest property resolves chest_id against the GameConfig chest database on demand.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class Reward : raksha.RakshaItem, raksha.DerivedRakshaItem
	{
		public Reward () { }

		public Reward (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				Id = _input.ReadString();
				break;
			case 2:
				_input.ReadObject(this);
				break;
			case 3:
				_input.ReadObject(this);
				break;
			case 4:
				quantity = _input.ReadInt();
				break;
			case 5:
				_input.ReadObject(this);
				break;
			case 6:
				_input.ReadObject(this);
				break;
			case 7:
				_input.ReadObject(this);
				break;
			case 8:
				_input.ReadObject(this);
				break;
			case 10:
				Weighting = _input.ReadInt();
				break;
			case 11:
				chest_id = _input.ReadString();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public static Reward ReadAndCreate(raksha.ProtoInput _input)
		{
			var _point = _input.StartCheckPoint();
			Reward m = null;
			// Shared fields met before a subtype key, such as quantity at key 4, are skipped here
			// and read again after the rewind; a message with no subtype key yields a plain
			// Reward.
			while (m == null) {
				var key = _input.ReadFieldHeader();
				if (key == 0) break;
				switch (key) {
				case 2:
					m = new PlayerBuffReward();
					break;
				case 3:
					m = new CurrencyReward();
					break;
				case 5:
					m = new DroneReward();
					break;
				case 6:
					m = new SkinReward();
					break;
				case 7:
					m = new SubscriptionReward();
					break;
				case 8:
					m = new StatReward();
					break;
				default:
					_input.Skip();
					break;
				}
			}
			if (m == null) m = new Reward();
			_input.RestoreCheckpoint(_point);
			_input.ReadObject(m);
			return m;
		}

		[DefaultValue("")]
		public string Id = string.Empty;

		[DefaultValue(1)]
		public int quantity = 1;

		[DefaultValue(0)]
		public int Weighting;

		[DefaultValue("")]
		public string chest_id = string.Empty;

		private ChestTemplate _chest;
		[JsonIgnore]
		public ChestTemplate chest
		{
			get { if (_IsPropertyDirty(_chest, chest_id)) _chest = GetDb<GameConfig>().GetChestDatabaseById(chest_id); return _chest; }
			set { chest_id = (value == null) ? string.Empty : value.id; _chest = value; }
		}

		public override void Write(raksha.ProtoOutput _output)
		{
			if (!string.IsNullOrEmpty(Id)) _output.Write(1, Id);
			// quantity starts at 1, so only other values are written; Reward.Write emits none of
			// the subtype keys.
			if (quantity != 1) _output.Write(4, quantity);
			if (Weighting != 0) _output.Write(10, Weighting);
			if (!string.IsNullOrEmpty(chest_id)) _output.Write(11, chest_id);
		}
	}
}
