namespace com.torvinex.pangolin.config {
	/// <summary>
	/// Scaling is value 0, the default of this type.
	/// </summary>
	public enum HealthType {
		Scaling
	}
}
