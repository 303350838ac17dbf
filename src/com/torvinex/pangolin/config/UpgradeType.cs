/*
 * Upgrade slots; PickupTemplate and UpgradeItem store each member's position as a uint.
 */
namespace com.torvinex.pangolin.config {
	public enum UpgradeType {
		None,
		MainWeapon1,
		MainWeapon2,
		SideWeapon1,
		SideWeapon2,
		SideWeapon3,
		Armor,
		Pickup1,
		Pickup2,
		Pickup3,
		Pickup4,
		Pickup5,
		Buff
	}
}
