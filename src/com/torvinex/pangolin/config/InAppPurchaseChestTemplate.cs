/*
 * Links a purchase product record to a chest record by id and serializes those ids together with a
 * stat to raise on success. The sku and chest properties resolve their ids through
 * GetDb<GameConfig>() and cache the objects. They fetch again when _IsPropertyDirty reports that
 * the cache no longer fits the id, and their setters store an empty id for null.
 */
using System.Linq;
using raksha;
using JsonFx.Json;

namespace com.torvinex.pangolin.config
{
	public class InAppPurchaseChestTemplate : RakshaItem
	{
		public string      id = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      sku_id = string.Empty;
			[System.ComponentModel.DefaultValue("")]
		public string      chest_id = string.Empty;
			[System.ComponentModel.DefaultValue(StatType.None)]
		public StatType    increaseStatOnSuccess = StatType.None;

		public InAppPurchaseChestTemplate ()
		{
		}

		public InAppPurchaseChestTemplate (RakshaRoot root) : base(root)
		{
		}

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:InAppPurchaseSkuTemplate
		public InAppPurchaseSkuTemplate sku
		{
			get
			{
				if(_IsPropertyDirty(_sku, sku_id))
				{
					_sku = GetDb<GameConfig>().GetInAppPurchaseSkuDatabaseById(sku_id);
				}
				return _sku;
			}
			set
			{
				sku_id = value == null ? string.Empty : value.id;
				_sku = value;
			}
		}
		private InAppPurchaseSkuTemplate _sku;

		[JsonIgnore]  /// LAST LEVEL PROP TYPE = DB_OBJ:ChestTemplate
		public ChestTemplate chest
		{
			get
			{
				if(_IsPropertyDirty(_chest, chest_id))
				{
					_chest = GetDb<GameConfig>().GetChestDatabaseById(chest_id);
				}
				return _chest;
			}
			set
			{
				chest_id = value == null ? string.Empty : value.id;
				_chest = value;
			}
		}
		private ChestTemplate _chest;

		protected override void ReadKey(int _key, ProtoInput _input)
		{
			switch(_key)
			{
			case 1:
				id = _input.ReadString();
				break;
			case 2:
				sku_id = _input.ReadString();
				break;
			case 3:
				chest_id = _input.ReadString();
				break;
			case 4:
				// The enum travels as an unsigned integer: the ReadUint result is cast to StatType
				// here and Write casts it back to uint, so the two casts must stay paired.
				increaseStatOnSuccess = (StatType) _input.ReadUint();
				break;
			default:
				_input.Skip();
				break;
			}
		}

		public override void Write(ProtoOutput _output)
		{
			_output.Write(1, id);
			// Both ids are written even when empty, unlike increaseStatOnSuccess, which is left
			// out when it is StatType.None.
			_output.Write(2, sku_id);
			_output.Write(3, chest_id);
			if(increaseStatOnSuccess != StatType.None)
			{
				_output.Write(4, (uint) increaseStatOnSuccess);
			}
		}
	}

}
