namespace com.torvinex.pangolin.config {
	/// <summary>
	/// Simple is zero, the value of an unset field.
	/// </summary>
	public enum HandlingType {
		Simple,
		Input
	}
}
