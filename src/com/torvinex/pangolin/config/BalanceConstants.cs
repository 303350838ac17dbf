/*
 * Holds tuning numbers read from config: three float rival settings, four int spawn-interval
 * bounds for bosses and transformations, and a continue cost resource, under keys 1 to 8. Each
 * field is written only when it is not zero or null, and a fresh instance starts at those same
 * values, so an absent key reads back unchanged.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class BalanceConstants : RakshaItem {
		[DefaultValue(0f)]
		public float RivalSpawnMinDistance = 0f;
		[DefaultValue(0f)]
		public float RivalSpawnInterval = 0f;
		[DefaultValue(0f)]
		public float RivalXPBonusIncrease = 0f;
		[DefaultValue(0)]
		public int BossMinSpawnInterval = 0;
		[DefaultValue(0)]
		public int BossMaxSpawnInterval = 0;
		[DefaultValue(0)]
		public int TransformationMinSpawnInterval = 0;
		[DefaultValue(0)]
		public int TransformationMaxSpawnInterval = 0;
		/// <summary>
		/// Cost of the first continue in a race.
		/// </summary>
		public Resource ContinueCost = null;
		
		public BalanceConstants() {
		}
		
		public BalanceConstants(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// ReadKey and Write must agree on each key's type: floats for keys 1 to 3, ints for 4 to
		/// 7, a nested Resource for 8.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					RivalSpawnMinDistance = _input.ReadFloat();
					break;
				case 2:
					RivalSpawnInterval = _input.ReadFloat();
					break;
				case 3:
					RivalXPBonusIncrease = _input.ReadFloat();
					break;
				case 4:
					BossMinSpawnInterval = _input.ReadInt();
					break;
				case 5:
					BossMaxSpawnInterval = _input.ReadInt();
					break;
				case 6:
					TransformationMinSpawnInterval = _input.ReadInt();
					break;
				case 7:
					TransformationMaxSpawnInterval = _input.ReadInt();
					break;
				case 8:
					ContinueCost = (Resource)_input.ReadObject(typeof(Resource));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(RivalSpawnMinDistance != 0f) _output.Write(1, RivalSpawnMinDistance);
			if(RivalSpawnInterval != 0f) _output.Write(2, RivalSpawnInterval);
			if(RivalXPBonusIncrease != 0f) _output.Write(3, RivalXPBonusIncrease);
			if(BossMinSpawnInterval != 0) _output.Write(4, BossMinSpawnInterval);
			if(BossMaxSpawnInterval != 0) _output.Write(5, BossMaxSpawnInterval);
			if(TransformationMinSpawnInterval != 0) _output.Write(6, TransformationMinSpawnInterval);
			if(TransformationMaxSpawnInterval != 0) _output.Write(7, TransformationMaxSpawnInterval);
			// ContinueCost has no DefaultValue attribute, yet it too is left out when null and is
			// then null after reading.
			if(ContinueCost != null) _output.Write(8, ContinueCost, encodeType:true);
		}
	}
}
