namespace com.torvinex.pangolin.config {
	/// <summary>
	/// Members are implicit ordinals from zero; Screen is the default.
	/// </summary>
	public enum ForeshadowType {
		Screen,
		World,
		Camera
	}
}
