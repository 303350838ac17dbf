/*
 * Two mission tags; MissionTemplate stores them as an int array.
 */
namespace com.torvinex.pangolin.config {
	public enum MissionTagType {
		Not_Available,
		Any
	}
}
