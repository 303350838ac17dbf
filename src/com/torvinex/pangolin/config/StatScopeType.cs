/*
 * Scopes over which a stat is kept, ending with Not_Available.
 */
namespace com.torvinex.pangolin.config {
	public enum StatScopeType {
		Global,
		Session,
		Race,
		Day,
		Event,
		Level,
		Not_Available
	}
}
