namespace com.torvinex.pangolin.config {
	/// <summary>
	/// Implicit ordinals from Fixed = 0; add new members at the end.
	/// </summary>
	public enum LaunchType {
		Fixed,
		Random,
		Enemy,
		Input,
		Wave
	}
}
