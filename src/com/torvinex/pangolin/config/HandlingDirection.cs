namespace com.torvinex.pangolin.config {
	/// <summary>
	/// Forward is zero; reordering members changes every later value.
	/// </summary>
	public enum HandlingDirection {
		Forward,
		Horizontal,
		Vertical
	}
}
