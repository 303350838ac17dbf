/*
 * Four mission categories; Legacy, value zero, is MissionTemplate's default and is never written.
 */
namespace com.torvinex.pangolin.config {
	public enum MissionCategoryType {
		Legacy,
		Daily,
		Tutorial,
		Event
	}
}
