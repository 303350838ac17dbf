/*
 * Extends Requirement with a Region string kept inside a nested message at key 5, the same key
 * Requirement.ReadAndCreate uses to pick this type. The _rwself flag switches ReadKey and Write
 * between the outer level, where key 1 is the inherited id, and the nested level, where key 1 is
 * Region.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class RegionRequirement : Requirement
	{
		public RegionRequirement () { }

		public RegionRequirement (RakshaRoot root) : base (root) { }

		private bool _rwself = false;
		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			if (_rwself) {
				switch (_key) {
				case 1:
					Region = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
				}
			} else if (_key == 5) {
				_rwself = true;
					_input.ReadObject(this);
				_rwself = false;
			} else {
				base.ReadKey (_key, _input);
			}
		}

		[DefaultValue("")]
		public string Region = string.Empty;

		public override void Write(raksha.ProtoOutput _output)
		{
			if (!_rwself) {
				base.Write(_output);
				_rwself = true;
					// Re-enters Write with _rwself set, so this nested call writes only Region;
					// the flag is cleared afterwards so the next top-level Write starts again from
					// base.Write.
					_output.Write(5, this, true);
				_rwself = false;
			} else {
				if (!string.IsNullOrEmpty(Region)) _output.Write(1, Region);
			}
		}
	}
}
