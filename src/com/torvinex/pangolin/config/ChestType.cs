namespace com.torvinex.pangolin.config {
	public enum ChestType {
		All,
		Gacha_Any,
		Gacha_Box,
		Normal,
		Standard
	}
}
