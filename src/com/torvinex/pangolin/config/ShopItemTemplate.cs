/*
 * Describes one shop item: display texts by translation id, image and prefab names, a Resource
 * cost, chest links, layout numbers, flags and two sets of requirements. ReadKey assigns by field
 * number and Write emits the same numbers, leaving out most fields that still hold their initial
 * values. Single links such as Name and Chest resolve their ids on demand through
 * _IsPropertyDirty, while the array links IapChest and VisibleRequirement resolve once and then
 * keep their cache. UnlockedRequirement is stored inline as full polymorphic objects, whereas
 * VisibleRequirement holds only ids looked up in the GameConfig requirement database.
 */
using System.ComponentModel;
using JsonFx.Json;
using raksha;
using com.torvinex.pangolin;
using com.torvinex.sharedlang;

namespace com.torvinex.pangolin.config
{
	public class ShopItemTemplate : raksha.RakshaItem
	{
		public ShopItemTemplate () { }

		public ShopItemTemplate (RakshaRoot root) : base (root) { }

		protected override void ReadKey (int _key, raksha.ProtoInput _input)
		{
			switch (_key) {
			case 1:
				Id = _input.ReadString();
				break;
			case 2:
				Name_id = _input.ReadString();
				break;
			case 3:
				Description_id = _input.ReadString();
				break;
			case 4:
				Image = _input.ReadString();
				break;
			case 5:
				// Cost is a nested Resource message, so its own keys 2 and 3 do not clash with
				// this item's keys.
				Cost = (Resource)_input.ReadObject(typeof(Resource));
				break;
			case 6:
				// Quantity, NumPerRow and Order are read with ReadIntZ and written with WriteZ;
				// the read and write forms must match for each of these keys.
				Quantity = _input.ReadIntZ();
				break;
			case 7:
				Chest_id = _input.ReadString();
				break;
			case 10:
				IapChest_id = _input.ReadStrings();
				break;
			case 11:
				Prefab = _input.ReadString();
				break;
			case 12:
				NumPerRow = _input.ReadIntZ();
				break;
			case 13:
				Order = _input.ReadIntZ();
				break;
			case 20:
				MinBoxGacha = _input.ReadInt();
				break;
			case 21:
				MaxBoxGacha = _input.ReadInt();
				break;
			case 22:
				ShowConfirmation = _input.ReadBool();
				break;
			case 23:
				Duration = _input.ReadInt();
				break;
			case 24:
				Weighting = _input.ReadInt();
				break;
			case 25:
				IsSpecialOffer = _input.ReadBool();
				break;
			case 27:
				IsAppleMusicUpsell = _input.ReadBool();
				break;
			case 28:
				MoreInfoText_id = _input.ReadString();
				break;
			case 29:
				IsDroneMenuItem = _input.ReadBool();
				break;
			case 30:
				IsInsufficientFundsUpsell = _input.ReadBool();
				break;
			case 31:
				IsPromotedIAP = _input.ReadBool();
				break;
			case 32:
				// Passing Requirement.ReadAndCreate makes each element its concrete subtype, such
				// as RegionRequirement, rather than a plain Requirement.
				UnlockedRequirement = (Requirement[])_input.ReadObjects(typeof(Requirement), Requirement.ReadAndCreate);
				break;
			case 33:
				VisibleRequirement_id = _input.ReadStrings();
				break;
			case 34:
				ClonedFromBundleId = _input.ReadString();
				break;
			case 35:
				ClonedByBundleIds = _input.ReadStrings();
				break;
			case 36:
				ExcludedFromShop = _input.ReadBool();
				break;
			// Unlisted field numbers, such as 8 or 26, are skipped so the rest of the item still
			// loads.
			default:
				_input.Skip();
				break;
			}
		}

		public string Id = string.Empty;

		[DefaultValue("")]
		public string Name_id = string.Empty;

		private Translation _Name;
		[JsonIgnore]
		public Translation Name
		{
			// Re-resolves only when _IsPropertyDirty returns true for the cached translation and
			// Name_id; the Description, Chest and MoreInfoText getters follow the same pattern.
			get { if (_IsPropertyDirty(_Name, Name_id)) _Name = GetDb<LangConfig>().GetTranslationById(Name_id); return _Name; }
			set { Name_id = (value == null) ? string.Empty : value.id; _Name = value; }
		}

		[DefaultValue("")]
		public string Description_id = string.Empty;

		private Translation _Description;
		[JsonIgnore]
		public Translation Description
		{
			get { if (_IsPropertyDirty(_Description, Description_id)) _Description = GetDb<LangConfig>().GetTranslationById(Description_id); return _Description; }
			set { Description_id = (value == null) ? string.Empty : value.id; _Description = value; }
		}

		[DefaultValue("")]
		public string Image = string.Empty;

		/// <summary>
		/// Null by default; Write emits key 5 only when a cost is set, so reading an item without
		/// key 5 leaves Cost null.
		/// </summary>
		[DefaultValue(null)]
		public Resource Cost;

		[DefaultValue(1)]
		public int Quantity = 1;

		[DefaultValue("")]
		public string Chest_id = string.Empty;

		private ChestTemplate _Chest;
		[JsonIgnore]
		public ChestTemplate Chest
		{
			get { if (_IsPropertyDirty(_Chest, Chest_id)) _Chest = GetDb<GameConfig>().GetChestDatabaseById(Chest_id); return _Chest; }
			set { Chest_id = (value == null) ? string.Empty : value.id; _Chest = value; }
		}

		public string[] IapChest_id = new string[0];

		private InAppPurchaseChestTemplate[] _IapChest;
		[JsonIgnore]
		public InAppPurchaseChestTemplate[] IapChest
		{
			// Looks up the list only while the cache is null, so changing IapChest_id directly
			// after the first read does not change what this returns.
			get { if (_IapChest == null) _IapChest = GetDb<GameConfig>().GetInAppPurchaseChestDatabaseList(IapChest_id); return _IapChest; }
			// _GetListIds turns the assigned array into ids through each entry's id, keeping the
			// stored ids and the cache in step.
			set { IapChest_id = _GetListIds(value, o => o.id); _IapChest = value; }
		}

		[DefaultValue("")]
		public string Prefab = string.Empty;

		[DefaultValue(1)]
		public int NumPerRow = 1;

		[DefaultValue(1)]
		public int Order = 1;

		[DefaultValue(0)]
		public int MinBoxGacha;

		[DefaultValue(0)]
		public int MaxBoxGacha;

		[DefaultValue(true)]
		public bool ShowConfirmation = true;

		[DefaultValue(8640000)]
		public int Duration = 8640000;

		[DefaultValue(1)]
		public int Weighting = 1;

		[DefaultValue(false)]
		public bool IsSpecialOffer;

		[DefaultValue(false)]
		public bool IsAppleMusicUpsell;

		[DefaultValue("")]
		public string MoreInfoText_id = string.Empty;

		private Translation _MoreInfoText;
		[JsonIgnore]
		public Translation MoreInfoText
		{
			get { if (_IsPropertyDirty(_MoreInfoText, MoreInfoText_id)) _MoreInfoText = GetDb<LangConfig>().GetTranslationById(MoreInfoText_id); return _MoreInfoText; }
			set { MoreInfoText_id = (value == null) ? string.Empty : value.id; _MoreInfoText = value; }
		}

		[DefaultValue(false)]
		public bool IsDroneMenuItem;

		[DefaultValue(false)]
		public bool IsInsufficientFundsUpsell;

		[DefaultValue(false)]
		public bool IsPromotedIAP;

		/// <summary>
		/// Holds complete requirement objects written under key 32, unlike VisibleRequirement_id
		/// below, which stores only ids.
		/// </summary>
		public Requirement[] UnlockedRequirement = new Requirement[0];

		public string[] VisibleRequirement_id = new string[0];

		private Requirement[] _VisibleRequirement;
		[JsonIgnore]
		public Requirement[] VisibleRequirement
		{
			get { if (_VisibleRequirement == null) _VisibleRequirement = GetDb<GameConfig>().GetRequirementDatabaseList(VisibleRequirement_id); return _VisibleRequirement; }
			set { VisibleRequirement_id = _GetListIds(value, o => o.id); _VisibleRequirement = value; }
		}

		/// <summary>
		/// ClonedFromBundleId and ClonedByBundleIds are plain id strings with no resolving
		/// property.
		/// </summary>
		[DefaultValue("")]
		public string ClonedFromBundleId = string.Empty;

		public string[] ClonedByBundleIds = new string[0];

		[DefaultValue(false)]
		public bool ExcludedFromShop;

		public override void Write(raksha.ProtoOutput _output)
		{
			// Id is written on every call, even when empty.
			_output.Write(1, Id);
			if (!string.IsNullOrEmpty(Name_id)) _output.Write(2, Name_id);
			if (!string.IsNullOrEmpty(Description_id)) _output.Write(3, Description_id);
			if (!string.IsNullOrEmpty(Image)) _output.Write(4, Image);
			if (Cost != null) _output.Write(5, Cost, true);
			if (Quantity != 1) _output.WriteZ(6, Quantity);
			if (!string.IsNullOrEmpty(Chest_id)) _output.Write(7, Chest_id);
			// The string arrays at keys 10, 33 and 35 are written on every call, without the empty
			// check used for single strings.
			_output.Write(10, IapChest_id);
			if (!string.IsNullOrEmpty(Prefab)) _output.Write(11, Prefab);
			if (NumPerRow != 1) _output.WriteZ(12, NumPerRow);
			if (Order != 1) _output.WriteZ(13, Order);
			if (MinBoxGacha != 0) _output.Write(20, MinBoxGacha);
			if (MaxBoxGacha != 0) _output.Write(21, MaxBoxGacha);
			// ShowConfirmation starts true, so only false is written and an absent key keeps true
			// on read.
			if (!ShowConfirmation) _output.Write(22, ShowConfirmation);
			// Duration is written only when it differs from its initial value of 8640000.
			if (Duration != 8640000) _output.Write(23, Duration);
			if (Weighting != 1) _output.Write(24, Weighting);
			if (IsSpecialOffer) _output.Write(25, IsSpecialOffer);
			if (IsAppleMusicUpsell) _output.Write(27, IsAppleMusicUpsell);
			if (!string.IsNullOrEmpty(MoreInfoText_id)) _output.Write(28, MoreInfoText_id);
			if (IsDroneMenuItem) _output.Write(29, IsDroneMenuItem);
			if (IsInsufficientFundsUpsell) _output.Write(30, IsInsufficientFundsUpsell);
			if (IsPromotedIAP) _output.Write(31, IsPromotedIAP);
			if (UnlockedRequirement != null) _output.Write(32, UnlockedRequirement);
			_output.Write(33, VisibleRequirement_id);
			if (!string.IsNullOrEmpty(ClonedFromBundleId)) _output.Write(34, ClonedFromBundleId);
			_output.Write(35, ClonedByBundleIds);
			if (ExcludedFromShop) _output.Write(36, ExcludedFromShop);
		}
	}
}
