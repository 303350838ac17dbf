/*
 * A Requirement holding a start and an end instant, stored in a nested block under key 3 after the
 * base fields; ContainsDate tests a date against them and EndDate turns the end back into a
 * DateTime.
 */
using System.ComponentModel;
using System;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DateTimeRequirement : Requirement {
		private bool _rwself;
		[DefaultValue(0L)]
		public long startTime = 0L;
		[DefaultValue(0L)]
		public long endTime = 0L;
		
		public DateTimeRequirement() {
		}
		
		public DateTimeRequirement(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Start and end are Unix milliseconds; the end is exclusive.
		/// </summary>
		public bool ContainsDate(DateTime date) {
			// Local and unspecified times are shifted to UTC first, and the cast drops fractions
			// of a millisecond.
			long ms = (long)(date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
			// Both bounds at 0, the defaults, match no date; with start 1000 and end 2000, a time
			// 1999 ms past the epoch passes but 2000 does not.
			return ms >= startTime && ms < endTime;
		}

		[JsonFx.Json.JsonIgnore]
		public DateTime EndDate {
			get { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(endTime); }
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						startTime = _input.ReadLong();
						break;
					case 2:
						endTime = _input.ReadLong();
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 3) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(startTime != 0L) _output.Write(1, startTime);
				if(endTime != 0L) _output.Write(2, endTime);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(3, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
