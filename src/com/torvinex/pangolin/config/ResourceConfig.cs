/*
 * Per-resource display settings: one ResourceType and two image names, icon and blurredIcon, read
 * and written at keys 1 to 3.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class ResourceConfig : raksha.RakshaItem
	{
		public ResourceConfig () { }

		public ResourceConfig (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				resource = (ResourceType)_input.ReadUint();
				break;
			case 2:
				icon = _input.ReadString();
				break;
			case 3:
				blurredIcon = _input.ReadString();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		[DefaultValue(ResourceType.NA)]
		public ResourceType resource;

		[DefaultValue("")]
		public string icon = string.Empty;

		[DefaultValue("")]
		public string blurredIcon = string.Empty;

		public override void Write(raksha.ProtoOutput _output)
		{
			// Each field is written only when it differs from its initial value, so a zero or
			// empty field leaves no key and reads back as that initial value.
			if (resource != 0) _output.Write(1, (uint)resource);
			if (!string.IsNullOrEmpty(icon)) _output.Write(2, icon);
			if (!string.IsNullOrEmpty(blurredIcon)) _output.Write(3, blurredIcon);
		}
	}
}
