/*
 * Reads and writes two arrays: rewards under key 1 and per-purchase results under key 2. Both
 * start empty, and an array that is read replaces the empty one.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Rewards granted for the receipt and the result of each purchase in it.
	/// </summary>
	public partial class ConsumePurchaseResp : RakshaItem {
		public Reward[] rewards = new Reward[] {};
		public ConsumePurchaseResult[] consumedPurchaseResults = new ConsumePurchaseResult[] {};
		
		public ConsumePurchaseResp() {
		}
		
		public ConsumePurchaseResp(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					rewards = (Reward[])_input.ReadObjects(typeof(Reward));
					break;
				case 2:
					consumedPurchaseResults = (ConsumePurchaseResult[])_input.ReadObjects(typeof(ConsumePurchaseResult));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// Only a null array is left out; an empty array is still passed to the writer, unlike
			// scalar fields, which are dropped at their defaults.
			if(rewards != null) _output.Write(1, rewards);
			if(consumedPurchaseResults != null) _output.Write(2, consumedPurchaseResults);
		}
	}
}
