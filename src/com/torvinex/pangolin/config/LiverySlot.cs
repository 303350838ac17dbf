namespace com.torvinex.pangolin.config {
	/// <summary>
	/// None is the only member and equals zero.
	/// </summary>
	public enum LiverySlot {
		None
	}
}
