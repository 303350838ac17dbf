namespace com.torvinex.pangolin.config {
	/// <summary>
	/// The code names the one chest that grants all its rewards three ways (All where it is awarded, Normal
	/// where it is checked, Standard where a video offers it): one kind under three names.
	/// </summary>
	public enum ChestType {
		All,
		Gacha_Any,
		Gacha_Box,
		Normal = All,
		Standard = All
	}
}
