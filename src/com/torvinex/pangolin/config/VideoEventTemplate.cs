/*
 * Describes a video ad event: its trigger type, text and art strings, timing numbers, stat
 * conditions, and two references, a feature flag and a reward chest, held as id strings. The
 * Feature and Reward properties turn those ids into objects through GameConfig lookups and cache
 * them, and their setters keep id and cache in step. ReadKey and Write map the fields to keys 1 to
 * 15. Write always emits the id and omits most other fields when they hold their defaults.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class VideoEventTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(VideoEventType.AfterFirstRace)]
		public VideoEventType Event = VideoEventType.AfterFirstRace;
		[DefaultValue(false)]
		public bool IsInterstitial = false;
		[DefaultValue(0)]
		public int Weighting = 0;
		[DefaultValue("")]
		public string Title = string.Empty;
		[DefaultValue("")]
		public string Content = string.Empty;
		[DefaultValue("")]
		public string CTAText = string.Empty;
		[DefaultValue("")]
		public string Sprite = string.Empty;
		[DefaultValue("")]
		public string Emote = string.Empty;
		[DefaultValue(0)]
		public int EventCooldown = 0;
		[DefaultValue(0)]
		public int EventDuration = 0;
		[DefaultValue(0)]
		public int DailyCount = 0;
		public StatCondition[] Conditions = new StatCondition[] {};
		/// <summary>
		/// Cache behind Feature, left out of JSON; Feature_id is the stored form.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private FeatureFlag _Feature;
		[DefaultValue("")]
		public string Feature_id = string.Empty;
		[JsonFx.Json.JsonIgnore]
		private ChestTemplate _Reward;
		[DefaultValue("")]
		public string Reward_id = string.Empty;
		
		public VideoEventTemplate() {
		}
		
		public VideoEventTemplate(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public FeatureFlag Feature {
			get {
				// The lookup runs only when _IsPropertyDirty(_Feature, Feature_id) is true;
				// otherwise the cached object is returned as it is.
				if (_IsPropertyDirty(_Feature, Feature_id)) {
					_Feature = GetDb<com.torvinex.pangolin.config.GameConfig>().GetFeatureFlagDatabaseById(Feature_id);
				}
				return _Feature;
			}
			set {
				// A null value stores the empty id, which Write then leaves out. The object itself
				// is cached, so reading Feature right after setting it returns it without a lookup
				// unless _IsPropertyDirty says otherwise.
				Feature_id = value == null ? string.Empty : value.id;
				_Feature = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public ChestTemplate Reward {
			get {
				// Same cached lookup as Feature, but against the chest database and Reward_id.
				if (_IsPropertyDirty(_Reward, Reward_id)) {
					_Reward = GetDb<com.torvinex.pangolin.config.GameConfig>().GetChestDatabaseById(Reward_id);
				}
				return _Reward;
			}
			set {
				Reward_id = value == null ? string.Empty : value.id;
				_Reward = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					// The enum is read from an unsigned integer holding the member's position, 0
					// for AfterFirstRace, so reordering VideoEventType changes what stored data
					// means.
					Event = (VideoEventType)_input.ReadUint();
					break;
				case 3:
					IsInterstitial = _input.ReadBool();
					break;
				case 4:
					Weighting = _input.ReadInt();
					break;
				case 5:
					Title = _input.ReadString();
					break;
				case 6:
					Content = _input.ReadString();
					break;
				case 7:
					CTAText = _input.ReadString();
					break;
				case 8:
					Sprite = _input.ReadString();
					break;
				case 9:
					Emote = _input.ReadString();
					break;
				case 10:
					EventCooldown = _input.ReadInt();
					break;
				case 11:
					EventDuration = _input.ReadInt();
					break;
				case 12:
					DailyCount = _input.ReadInt();
					break;
				case 13:
					Conditions = (StatCondition[])_input.ReadObjects(typeof(StatCondition));
					break;
				case 14:
					Feature_id = _input.ReadString();
					break;
				case 15:
					Reward_id = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// The id is written even when empty, unlike the other string fields here.
			_output.Write(1, id);
			if(Event != VideoEventType.AfterFirstRace) _output.Write(2, (uint)Event);
			if(IsInterstitial != false) _output.Write(3, IsInterstitial);
			if(Weighting != 0) _output.Write(4, Weighting);
			if(!string.IsNullOrEmpty(Title)) _output.Write(5, Title);
			if(!string.IsNullOrEmpty(Content)) _output.Write(6, Content);
			if(!string.IsNullOrEmpty(CTAText)) _output.Write(7, CTAText);
			if(!string.IsNullOrEmpty(Sprite)) _output.Write(8, Sprite);
			if(!string.IsNullOrEmpty(Emote)) _output.Write(9, Emote);
			if(EventCooldown != 0) _output.Write(10, EventCooldown);
			if(EventDuration != 0) _output.Write(11, EventDuration);
			if(DailyCount != 0) _output.Write(12, DailyCount);
			// Only null is checked, so the default empty Conditions array is still written.
			if(Conditions != null) _output.Write(13, Conditions);
			if(!string.IsNullOrEmpty(Feature_id)) _output.Write(14, Feature_id);
			if(!string.IsNullOrEmpty(Reward_id)) _output.Write(15, Reward_id);
		}
	}
}
