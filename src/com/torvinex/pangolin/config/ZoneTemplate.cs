/*
 * Describes a zone: a reference to its ZoneFaunaTemplate through Fauna_id, and separate enemy and
 * speed difficulty settings, each a DifficultyType with two floats. Fauna resolves the id through
 * a cached GameConfig lookup, and its setter keeps id and object paired. ReadKey and Write map the
 * fields to keys 1 to 8. The id is always written, the rest only when not at their defaults.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class ZoneTemplate : RakshaItem {
		public string id = string.Empty;
		/// <summary>
		/// Cache for Fauna, fetched again by id when _IsPropertyDirty flags it, and left out of
		/// JSON.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private ZoneFaunaTemplate _Fauna;
		[DefaultValue("")]
		public string Fauna_id = string.Empty;
		/// <summary>
		/// Enemy settings use keys 3 to 5 and speed settings use keys 6 to 8. Both enums default to
		/// Fixed, which Write leaves out.
		/// </summary>
		[DefaultValue(DifficultyType.Fixed)]
		public DifficultyType enemyDifficulty = DifficultyType.Fixed;
		[DefaultValue(0f)]
		public float enemyDifficultyFixed = 0f;
		[DefaultValue(0f)]
		public float enemyDifficultyFactor = 0f;
		[DefaultValue(DifficultyType.Fixed)]
		public DifficultyType speedDifficulty = DifficultyType.Fixed;
		[DefaultValue(0f)]
		public float speedDifficultyFixed = 0f;
		[DefaultValue(0f)]
		public float speedDifficultyIncreaseFactor = 0f;
		
		public ZoneTemplate() {
		}
		
		public ZoneTemplate(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public ZoneFaunaTemplate Fauna {
			get {
				if (_IsPropertyDirty(_Fauna, Fauna_id)) {
					_Fauna = GetDb<com.torvinex.pangolin.config.GameConfig>().GetZoneFaunaDatabaseById(Fauna_id);
				}
				return _Fauna;
			}
			set {
				Fauna_id = value == null ? string.Empty : value.id;
				_Fauna = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					Fauna_id = _input.ReadString();
					break;
				case 3:
					// The DifficultyType is read as a uint; a number that names no member still
					// casts without error.
					enemyDifficulty = (DifficultyType)_input.ReadUint();
					break;
				case 4:
					enemyDifficultyFixed = _input.ReadFloat();
					break;
				case 5:
					enemyDifficultyFactor = _input.ReadFloat();
					break;
				case 6:
					speedDifficulty = (DifficultyType)_input.ReadUint();
					break;
				case 7:
					speedDifficultyFixed = _input.ReadFloat();
					break;
				case 8:
					speedDifficultyIncreaseFactor = _input.ReadFloat();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(!string.IsNullOrEmpty(Fauna_id)) _output.Write(2, Fauna_id);
			if(enemyDifficulty != DifficultyType.Fixed) _output.Write(3, (uint)enemyDifficulty);
			if(enemyDifficultyFixed != 0f) _output.Write(4, enemyDifficultyFixed);
			if(enemyDifficultyFactor != 0f) _output.Write(5, enemyDifficultyFactor);
			if(speedDifficulty != DifficultyType.Fixed) _output.Write(6, (uint)speedDifficulty);
			if(speedDifficultyFixed != 0f) _output.Write(7, speedDifficultyFixed);
			if(speedDifficultyIncreaseFactor != 0f) _output.Write(8, speedDifficultyIncreaseFactor);
		}
	}
}
