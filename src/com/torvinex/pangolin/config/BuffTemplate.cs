/*
 * Defines a buff as flags and numbers under keys 1 to 20: lifetime, effect name, invulnerable and
 * screen-wipe flags, a mission tag, difficulty, damage, speed, shot, fire-rate, score,
 * collision-scale and XP values, plus piercing, critical and zoom flags. ReadKey fills one field
 * per key and skips unknown ones; Write emits a field only when it differs from its initializer,
 * and each initializer matches its DefaultValue attribute, so an absent key reads back as the
 * value the writer skipped.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class BuffTemplate : RakshaItem {
		/// <summary>
		/// id has no DefaultValue and Write emits it under key 1 even when empty.
		/// </summary>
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
		[DefaultValue(0f)]
		public float difficultyBonus = 0f;
		/// <summary>
		/// Fields named modifier start at 1, while the bonus fields and extraShots start at 0;
		/// those start values are the ones Write leaves out, so a modifier of 0 is written while
		/// one of 1 is not.
		/// </summary>
		[DefaultValue(1f)]
		public float difficultyModifier = 1f;
		[DefaultValue(1f)]
		public float damageModifier = 1f;
		[DefaultValue(0f)]
		public float speedBonus = 0f;
		[DefaultValue(1f)]
		public float speedModifier = 1f;
		[DefaultValue(1f)]
		public float shotCountModifier = 1f;
		[DefaultValue(0)]
		public int extraShots = 0;
		[DefaultValue(1f)]
		public float fireRateModifier = 1f;
		[DefaultValue(1f)]
		public float scoreModifier = 1f;
		[DefaultValue(1f)]
		public float collisionScaleModifier = 1f;
		[DefaultValue(1f)]
		public float xpModifier = 1f;
		[DefaultValue(false)]
		public bool piercing = false;
		[DefaultValue(false)]
		public bool critical = false;
		[DefaultValue(false)]
		public bool zoom = false;
		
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
					// Enum fields go over the wire as uint and come back through ReadUint; an
					// unknown number is cast without a check.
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
				case 7:
					difficultyBonus = _input.ReadFloat();
					break;
				case 8:
					difficultyModifier = _input.ReadFloat();
					break;
				case 9:
					damageModifier = _input.ReadFloat();
					break;
				case 10:
					speedBonus = _input.ReadFloat();
					break;
				case 11:
					speedModifier = _input.ReadFloat();
					break;
				case 12:
					shotCountModifier = _input.ReadFloat();
					break;
				case 13:
					// extraShots is the only int value here and uses ReadInt, matching the int
					// write under key 13.
					extraShots = _input.ReadInt();
					break;
				case 14:
					fireRateModifier = _input.ReadFloat();
					break;
				case 15:
					scoreModifier = _input.ReadFloat();
					break;
				case 16:
					collisionScaleModifier = _input.ReadFloat();
					break;
				case 17:
					xpModifier = _input.ReadFloat();
					break;
				case 18:
					piercing = _input.ReadBool();
					break;
				case 19:
					critical = _input.ReadBool();
					break;
				case 20:
					zoom = _input.ReadBool();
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
			// Bool fields are written only when true, so false and a missing key read back the
			// same.
			if(invulnerable != false) _output.Write(4, invulnerable);
			if(screenWipe != false) _output.Write(5, screenWipe);
			if(missionTag != MissionTagType.Not_Available) _output.Write(6, (uint)missionTag);
			if(difficultyBonus != 0f) _output.Write(7, difficultyBonus);
			// The comparison is exact, so 1.0000001 is written while 1 is not.
			if(difficultyModifier != 1f) _output.Write(8, difficultyModifier);
			if(damageModifier != 1f) _output.Write(9, damageModifier);
			if(speedBonus != 0f) _output.Write(10, speedBonus);
			if(speedModifier != 1f) _output.Write(11, speedModifier);
			if(shotCountModifier != 1f) _output.Write(12, shotCountModifier);
			if(extraShots != 0) _output.Write(13, extraShots);
			if(fireRateModifier != 1f) _output.Write(14, fireRateModifier);
			if(scoreModifier != 1f) _output.Write(15, scoreModifier);
			if(collisionScaleModifier != 1f) _output.Write(16, collisionScaleModifier);
			if(xpModifier != 1f) _output.Write(17, xpModifier);
			if(piercing != false) _output.Write(18, piercing);
			if(critical != false) _output.Write(19, critical);
			if(zoom != false) _output.Write(20, zoom);
		}
	}
}
