/*
 * Holds two shop-wide integers for time-limited bundles, a cooldown and a display amount, at keys
 * 1 and 2.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class ShopConfig : raksha.RakshaItem
	{
		public ShopConfig () { }

		public ShopConfig (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				TimeLimitedBundleCooldown = _input.ReadInt();
				break;
			case 2:
				TimeLimitedBundleDisplayAmount = _input.ReadInt();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		[DefaultValue(300)]
		public int TimeLimitedBundleCooldown = 300;

		[DefaultValue(2)]
		public int TimeLimitedBundleDisplayAmount = 2;

		public override void Write(raksha.ProtoOutput _output)
		{
			// Written only when changed from the initial 300 and 2, so a stream without these keys
			// leaves both at those values; the initializers and these checks must stay in step.
			if (TimeLimitedBundleCooldown != 300) _output.Write(1, TimeLimitedBundleCooldown);
			if (TimeLimitedBundleDisplayAmount != 2) _output.Write(2, TimeLimitedBundleDisplayAmount);
		}
	}
}
