/*
 * Defines a timed or race-counted player buff with bonus percentages and an optional tag, which is
 * resolved lazily from GameConfig by Tag_id. ReadKey and Write share keys 1 to 9, and Write skips
 * defaults except Id, which is always written.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class PlayerBuffTemplate : RakshaItem {
		public string Id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private Tag _Tag;
		[DefaultValue("")]
		public string Tag_id = string.Empty;
		[DefaultValue(0)]
		public int DurationSeconds = 0;
		[DefaultValue(0)]
		public int RaceAmountLimit = 0;
		[DefaultValue(false)]
		public bool AddToExistingBuff = false;
		[DefaultValue(false)]
		public bool EndOfRace = false;
		/// <summary>
		/// Percentages are stored as whole ints, and a value of 0 is left out on write.
		/// </summary>
		[DefaultValue(0)]
		public int KeyRechargeRateBonusPercent = 0;
		[DefaultValue(0)]
		public int JobRechargeRateBonusPercent = 0;
		[DefaultValue(0)]
		public int PermanentCashBonusPercent = 0;
		
		public PlayerBuffTemplate() {
		}
		
		public PlayerBuffTemplate(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public Tag Tag {
			get {
				// Fetches the Tag again when the helper finds the cache out of step with Tag_id;
				// assigning Tag sets both, and null becomes an empty id.
				if (_IsPropertyDirty(_Tag, Tag_id)) {
					_Tag = GetDb<com.torvinex.pangolin.config.GameConfig>().GetTagById(Tag_id);
				}
				return _Tag;
			}
			set {
				Tag_id = value == null ? string.Empty : value.id;
				_Tag = value;
			}
		}

		/// <summary>
		/// A buff with a race limit counts down in races instead of running on a clock.
		/// </summary>
		public bool IsRaceAmountLimitedBuff() {
			// Only a positive limit counts: 0 or a negative value gives false, while
			// RaceAmountLimit 3 gives true.
			return RaceAmountLimit > 0;
		}

		public bool IsEndOfRaceBuff() {
			return EndOfRace;
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Id = _input.ReadString();
					break;
				case 2:
					Tag_id = _input.ReadString();
					break;
				case 3:
					DurationSeconds = _input.ReadInt();
					break;
				case 4:
					RaceAmountLimit = _input.ReadInt();
					break;
				case 5:
					AddToExistingBuff = _input.ReadBool();
					break;
				case 6:
					EndOfRace = _input.ReadBool();
					break;
				case 7:
					KeyRechargeRateBonusPercent = _input.ReadInt();
					break;
				case 8:
					JobRechargeRateBonusPercent = _input.ReadInt();
					break;
				case 9:
					PermanentCashBonusPercent = _input.ReadInt();
					break;
				default:
					// Keys outside 1 to 9 are skipped, so data with extra fields still loads.
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Id goes out even when empty, so every written buff carries key 1; the booleans are
		/// written only when true.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			_output.Write(1, Id);
			if(!string.IsNullOrEmpty(Tag_id)) _output.Write(2, Tag_id);
			if(DurationSeconds != 0) _output.Write(3, DurationSeconds);
			if(RaceAmountLimit != 0) _output.Write(4, RaceAmountLimit);
			if(AddToExistingBuff != false) _output.Write(5, AddToExistingBuff);
			if(EndOfRace != false) _output.Write(6, EndOfRace);
			if(KeyRechargeRateBonusPercent != 0) _output.Write(7, KeyRechargeRateBonusPercent);
			if(JobRechargeRateBonusPercent != 0) _output.Write(8, JobRechargeRateBonusPercent);
			if(PermanentCashBonusPercent != 0) _output.Write(9, PermanentCashBonusPercent);
		}
	}
}
