/*
 * Two buff lifetimes, serialized by BuffTemplate as a uint with Permanent as the default.
 */
namespace com.torvinex.pangolin.config {
	public enum BuffLifetimeType {
		Permanent,
		SingleUse
	}
}
