/*
 * Defines a mission: name, description, category, a stat and scope, an Amount, a level range, a
 * weighting, tags, a star count, rewards, an optional chest reward held by id, and optional nested
 * event overrides. ReadKey and Write share keys 1 to 17. Enums travel as uints, Tags as an int
 * array, and EventOverrides as a nested object written with encodeType. ChestReward fetches the
 * chest with GetChestDatabaseById when _IsPropertyDirty reports the cache stale. The setter keeps
 * ChestReward_id in step with it.
 */
using System.ComponentModel;
using System;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class MissionTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue("")]
		public string Name = string.Empty;
		[DefaultValue("")]
		public string Desc = string.Empty;
		[DefaultValue(MissionCategoryType.Legacy)]
		public MissionCategoryType MissionCategory = MissionCategoryType.Legacy;
		[DefaultValue(StatType.None)]
		public StatType Stat = StatType.None;
		[DefaultValue(StatScopeType.Global)]
		public StatScopeType Scope = StatScopeType.Global;
		[DefaultValue(0L)]
		public long Amount = 0L;
		[DefaultValue(0)]
		public int MinLevel = 0;
		[DefaultValue(0)]
		public int MaxLevel = 0;
		[DefaultValue(0)]
		public int Weighting = 0;
		public MissionTagType[] Tags = new MissionTagType[] {};
		[DefaultValue(0)]
		public int NumStars = 0;
		[DefaultValue(false)]
		public bool CompleteOnce = false;
		public Resource[] Rewards = new Resource[] {};
		[DefaultValue(false)]
		public bool RewardsScaleWithLevel = false;
		[JsonFx.Json.JsonIgnore]
		private ChestTemplate _ChestReward;
		[DefaultValue("")]
		public string ChestReward_id = string.Empty;
		/// <summary>
		/// Null unless key 17 was read; Write sends it only when it is not null.
		/// </summary>
		[DefaultValue(null)]
		public MissionEventOverrides EventOverrides = null;
		
		public MissionTemplate() {
		}
		
		public MissionTemplate(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public ChestTemplate ChestReward {
			get {
				if (_IsPropertyDirty(_ChestReward, ChestReward_id)) {
					_ChestReward = GetDb<com.torvinex.pangolin.config.GameConfig>().GetChestDatabaseById(ChestReward_id);
				}
				return _ChestReward;
			}
			set {
				// A null chest empties ChestReward_id, so key 16 is not written.
				ChestReward_id = value == null ? string.Empty : value.id;
				_ChestReward = value;
			}
		}

		/// <summary>
		/// Formats this mission's own Amount; an Amount of 1500 gives "1500".
		/// </summary>
		public string GetAmountAsText() {
			return GetAmountAsText(Amount);
		}

		/// <summary>
		/// Uses long.ToString() with no grouping or units, so -3 gives "-3".
		/// </summary>
		public string GetAmountAsText(long amount) {
			return amount.ToString();
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					Name = _input.ReadString();
					break;
				case 3:
					Desc = _input.ReadString();
					break;
				case 4:
					MissionCategory = (MissionCategoryType)_input.ReadUint();
					break;
				case 5:
					Stat = (StatType)_input.ReadUint();
					break;
				case 6:
					Scope = (StatScopeType)_input.ReadUint();
					break;
				case 7:
					Amount = _input.ReadLong();
					break;
				case 8:
					MinLevel = _input.ReadInt();
					break;
				case 9:
					MaxLevel = _input.ReadInt();
					break;
				case 10:
					Weighting = _input.ReadInt();
					break;
				case 11:
					// Each int is cast to MissionTagType with no range check; for example, [1, 0]
					// becomes [Any, Not_Available].
					Tags = System.Array.ConvertAll(_input.ReadInts(), v => (MissionTagType)v);
					break;
				case 12:
					NumStars = _input.ReadInt();
					break;
				case 13:
					CompleteOnce = _input.ReadBool();
					break;
				case 14:
					Rewards = (Resource[])_input.ReadObjects(typeof(Resource));
					break;
				case 15:
					RewardsScaleWithLevel = _input.ReadBool();
					break;
				case 16:
					ChestReward_id = _input.ReadString();
					break;
				case 17:
					// Decoded as one MissionEventOverrides, matching the encodeType write at key
					// 17.
					EventOverrides = (MissionEventOverrides)_input.ReadObject(typeof(MissionEventOverrides));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(!string.IsNullOrEmpty(Name)) _output.Write(2, Name);
			if(!string.IsNullOrEmpty(Desc)) _output.Write(3, Desc);
			if(MissionCategory != MissionCategoryType.Legacy) _output.Write(4, (uint)MissionCategory);
			if(Stat != StatType.None) _output.Write(5, (uint)Stat);
			if(Scope != StatScopeType.Global) _output.Write(6, (uint)Scope);
			if(Amount != 0L) _output.Write(7, Amount);
			if(MinLevel != 0) _output.Write(8, MinLevel);
			if(MaxLevel != 0) _output.Write(9, MaxLevel);
			if(Weighting != 0) _output.Write(10, Weighting);
			// Always written, as ints. Tags must not be null here, because Array.ConvertAll throws
			// on a null array.
			_output.Write(11, System.Array.ConvertAll(Tags, v => (int)v));
			if(NumStars != 0) _output.Write(12, NumStars);
			if(CompleteOnce != false) _output.Write(13, CompleteOnce);
			if(Rewards != null) _output.Write(14, Rewards);
			if(RewardsScaleWithLevel != false) _output.Write(15, RewardsScaleWithLevel);
			if(!string.IsNullOrEmpty(ChestReward_id)) _output.Write(16, ChestReward_id);
			// The nested overrides are passed with encodeType set, unlike the other nested arrays
			// written in these classes.
			if(EventOverrides != null) _output.Write(17, EventOverrides, encodeType:true);
		}
	}
}
