/*
 * Purchase totals for one day: the UnixDay number, a purchase count and the cents spent. All three
 * are ints read with ReadInt, and Write writes each one only when it is not zero.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class PurchaseDayStat : RakshaItem {
		[DefaultValue(0)]
		public int UnixDay = 0;
		[DefaultValue(0)]
		public int PurchasesCount = 0;
		/// <summary>
		/// Whole cents held in an int, so an amount of 4.99 is stored as 499.
		/// </summary>
		[DefaultValue(0)]
		public int UsdCentsSpent = 0;
		
		public PurchaseDayStat() {
		}
		
		public PurchaseDayStat(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					UnixDay = _input.ReadInt();
					break;
				case 2:
					PurchasesCount = _input.ReadInt();
					break;
				case 3:
					UsdCentsSpent = _input.ReadInt();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(UnixDay != 0) _output.Write(1, UnixDay);
			if(PurchasesCount != 0) _output.Write(2, PurchasesCount);
			if(UsdCentsSpent != 0) _output.Write(3, UsdCentsSpent);
		}
	}
}
