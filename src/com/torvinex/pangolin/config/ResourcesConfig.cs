/*
 * Wraps the list of ResourceConfig entries under key 1, reading them as a typed array through
 * ReadObjects and writing them back whenever the array is not null.
 */
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class ResourcesConfig : raksha.RakshaItem
	{
		public ResourcesConfig () { }

		public ResourcesConfig (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				resources = (ResourceConfig[])_input.ReadObjects(typeof(ResourceConfig));
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public  ResourceConfig[] resources = new ResourceConfig[0];

		public override void Write(raksha.ProtoOutput _output)
		{
			if (resources != null) _output.Write(1, resources);
		}
	}
}
