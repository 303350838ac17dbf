/*
 * Target kinds, with Input as the one member.
 */
namespace com.torvinex.pangolin.config {
	public enum TargetType {
		Input
	}
}
