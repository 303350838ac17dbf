/*
 * Eight long counters stored under keys 1 to 8, read by key in ReadKey and written only when not
 * zero, plus a DeepCopy that returns this type.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class UserCounters : RakshaItem {
		[DefaultValue(0L)]
		public long accum1 = 0L;
		[DefaultValue(0L)]
		public long accum2 = 0L;
		[DefaultValue(0L)]
		public long accum3 = 0L;
		[DefaultValue(0L)]
		public long accum4 = 0L;
		[DefaultValue(0L)]
		public long accum5 = 0L;
		[DefaultValue(0L)]
		public long accum6 = 0L;
		[DefaultValue(0L)]
		public long accum7 = 0L;
		[DefaultValue(0L)]
		public long accum8 = 0L;
		
		public UserCounters() {
		}
		
		public UserCounters(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Hides the base DeepCopy with one that casts its result to UserCounters; the cast
		/// succeeds only while the base returns an object of this type. A call made through a
		/// RakshaItem reference still reaches the base method, not this one.
		/// </summary>
		public new UserCounters DeepCopy() {
			return (UserCounters)base.DeepCopy();
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					accum1 = _input.ReadLong();
					break;
				case 2:
					accum2 = _input.ReadLong();
					break;
				case 3:
					accum3 = _input.ReadLong();
					break;
				case 4:
					accum4 = _input.ReadLong();
					break;
				case 5:
					accum5 = _input.ReadLong();
					break;
				case 6:
					accum6 = _input.ReadLong();
					break;
				case 7:
					accum7 = _input.ReadLong();
					break;
				case 8:
					accum8 = _input.ReadLong();
					break;
				// Keys beyond 8 go to Skip.
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// A counter at 0 is not written, so a fresh instance reads it back as the initializer's 0.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(accum1 != 0L) _output.Write(1, accum1);
			if(accum2 != 0L) _output.Write(2, accum2);
			if(accum3 != 0L) _output.Write(3, accum3);
			if(accum4 != 0L) _output.Write(4, accum4);
			if(accum5 != 0L) _output.Write(5, accum5);
			if(accum6 != 0L) _output.Write(6, accum6);
			if(accum7 != 0L) _output.Write(7, accum7);
			if(accum8 != 0L) _output.Write(8, accum8);
		}
	}
}
