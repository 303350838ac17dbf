namespace com.torvinex.pangolin.config {
	/// <summary>
	/// Implicit values: Fixed is 0, Ramping is 1.
	/// </summary>
	public enum DifficultyType {
		Fixed,
		Ramping
	}
}
