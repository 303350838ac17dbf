/*
 * Carries one vehicle from the player profile and converts it to and from the keyed stream, using
 * the same ReadKey and Write pattern as UserProfileTO. The livery slot is an enum that is carried
 * on the wire as an unsigned integer.
 */
using System.ComponentModel;
using UnityEngine;
using raksha;
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.model{
public partial class VehicleProfileTO : raksha.RakshaItem {
	public VehicleProfileTO() {
	}
	public VehicleProfileTO(RakshaRoot root) : base(root) {
	}
	
	#region keys
	
	protected override void ReadKey(int _key, ProtoInput _input){
		switch(_key){
		case 0x1:
		id = _input.ReadString();
		break;
		case 0x2:
		Template = _input.ReadString();
		break;
		case 0x7:
		Upgrades = (UpgradeItem[])_input.ReadObjects(typeof(UpgradeItem));
		break;
		case 0x8:
		CurrentSkin = _input.ReadString();
		break;
		case 0x9:
		// The uint is cast through int to reach the enum, which reverses the (uint) cast in Write.
		CurrentLivery = (com.torvinex.pangolin.config.LiverySlot)(int)_input.ReadUint();
		break;
		default:
		_input.Skip();
		break;
		}
	}
	
	#endregion
	public override void Write(ProtoOutput _output){
		if( !string.IsNullOrEmpty(id) ) {
			_output.Write(1,id);
		}
		if(Template != string.Empty) {
			_output.Write(2,Template);
		}
		if(Upgrades != null) {
			_output.Write(7,(ProtoItem[])Upgrades);
		}
		if( !string.IsNullOrEmpty(CurrentSkin) ) {
			_output.Write(8,CurrentSkin);
		}
		// Nothing is written while the livery's underlying value is 0, which is the value of an
		// unset field.
		if((int)CurrentLivery!=0) {
			_output.Write(9,(uint)CurrentLivery);
		}
	}

	#region fields
	
	#region id
	[DefaultValue("")]
	public string id = string.Empty;
	#endregion
	#region Template
	[DefaultValue(null)]
	public string Template;
	#endregion
	#region Upgrades
	public UpgradeItem[] Upgrades = new UpgradeItem[0];
	#endregion
	#region CurrentSkin
	[DefaultValue("")]
	public string CurrentSkin = string.Empty;
	#endregion
	#region CurrentLivery
	[DefaultValue(LiverySlot.None)]
	public LiverySlot CurrentLivery;
	#endregion
	
	#endregion
}

}
