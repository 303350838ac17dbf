/*
 * Pairs a reward id with a replacement integer weighting, stored at keys 1 and 2 and omitted on
 * write when empty or zero, so an absent key reads back as the initial value.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class RewardWeightingOverride : raksha.RakshaItem
	{
		public RewardWeightingOverride () { }

		public RewardWeightingOverride (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				RewardId = _input.ReadString();
				break;
			case 2:
				Weighting = _input.ReadInt();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		[DefaultValue("")]
		public string RewardId = string.Empty;

		[DefaultValue(0)]
		public int Weighting;

		public override void Write(raksha.ProtoOutput _output)
		{
			if (!string.IsNullOrEmpty(RewardId)) _output.Write(1, RewardId);
			if (Weighting != 0) _output.Write(2, Weighting);
		}
	}
}
