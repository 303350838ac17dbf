/*
 * Base of the requirement types: key 1 carries the id and keys 2 to 9 each mark a nested message
 * belonging to one subtype. ReadAndCreate peeks at the stream to choose the concrete class, then
 * rewinds and reads the full message into it, so the id and the subtype fields both land on the
 * new object.
 */
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class Requirement : raksha.RakshaItem, raksha.DerivedRakshaItem
	{
		public Requirement () { }

		public Requirement (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			// Keys 2 to 9 read a nested message back into this same object, so the nested fields
			// pass through ReadKey again.
			switch (_key) {
			case 1:
				id = _input.ReadString();
				break;
			case 2:
				_input.ReadObject(this);
				break;
			case 3:
				_input.ReadObject(this);
				break;
			case 4:
				_input.ReadObject(this);
				break;
			case 5:
				_input.ReadObject(this);
				break;
			case 6:
				_input.ReadObject(this);
				break;
			case 7:
				_input.ReadObject(this);
				break;
			case 8:
				_input.ReadObject(this);
				break;
			case 9:
				_input.ReadObject(this);
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public static Requirement ReadAndCreate(raksha.ProtoInput _input)
		{
			var _point = _input.StartCheckPoint();
			Requirement m = null;
			// Scans headers until a subtype key appears, skipping others such as 1. Example: id at
			// key 1 then key 5 skips the id, creates a RegionRequirement and stops. Key 0 ends the
			// scan with m still null, so a plain Requirement is made.
			while (m == null) {
				var key = _input.ReadFieldHeader();
				if (key == 0) break;
				switch (key) {
				case 2:
					m = new StatRequirement();
					break;
				case 3:
					m = new DateTimeRequirement();
					break;
				case 4:
					m = new OrListRequirement();
					break;
				case 5:
					m = new RegionRequirement();
					break;
				case 6:
					m = new LanguageRequirement();
					break;
				case 7:
					m = new DaysSincePurchaseRequirement();
					break;
				case 8:
					m = new DaysSinceLoginRequirement();
					break;
				case 9:
					m = new PurchaseLimitRequirement();
					break;
				default:
					_input.Skip();
					break;
				}
			}
			if (m == null) m = new Requirement();
			// Rewinding is needed because the scan consumed fields, including the id, that
			// ReadObject must now read into m.
			_input.RestoreCheckpoint(_point);
			_input.ReadObject(m);
			return m;
		}

		public string id = string.Empty;

		public override void Write(raksha.ProtoOutput _output)
		{
			// id is written on every call, even when empty.
			_output.Write(1, id);
		}
	}
}
