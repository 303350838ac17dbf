/*
 * Describes one purchasable product with its store-specific product strings, a nominal value in US
 * cents and two flags, and serializes them by key. ReadKey maps keys 1 to 6 to the fields and
 * skips others, and Write emits the first four unconditionally.
 */
using System.Linq;
using raksha;
using JsonFx.Json;

namespace com.torvinex.pangolin.config
{
	public class InAppPurchaseSkuTemplate : RakshaItem
	{
		public string      id = string.Empty;
		public string      googlePlaySku = string.Empty;
		public string      appStoreSku = string.Empty;
		public int         nominalUsdCentsValue;
			[System.ComponentModel.DefaultValue(false)]
		public bool        isSubscription = false;
			[System.ComponentModel.DefaultValue(false)]
		public bool        isPermanent = false;

		public InAppPurchaseSkuTemplate ()
		{
		}

		public InAppPurchaseSkuTemplate (RakshaRoot root) : base(root)
		{
		}

		protected override void ReadKey(int _key, ProtoInput _input)
		{
			switch(_key)
			{
			case 1:
				id = _input.ReadString();
				break;
			case 2:
				googlePlaySku = _input.ReadString();
				break;
			case 3:
				appStoreSku = _input.ReadString();
				break;
			case 4:
				nominalUsdCentsValue = _input.ReadInt();
				break;
			case 5:
				isSubscription = _input.ReadBool();
				break;
			case 6:
				isPermanent = _input.ReadBool();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public override void Write(ProtoOutput _output)
		{
			_output.Write(1, id);
			_output.Write(2, googlePlaySku);
			_output.Write(3, appStoreSku);
			_output.Write(4, nominalUsdCentsValue);
			// The flags are written only when true, so a reader that sees no key 5 or 6 keeps
			// whatever the field holds, false on a new instance.
			if(isSubscription)
			{
				_output.Write(5, isSubscription);
			}
			if(isPermanent)
			{
				_output.Write(6, isPermanent);
			}
		}
	}

}
