/*
 * Six comparison kinds, declared from EqualTo through to GreaterThanOrEqual.
 */
namespace com.torvinex.pangolin.config {
	public enum EqualityType {
		EqualTo,
		NotEqual,
		LessThan,
		LessThanOrEqual,
		GreaterThan,
		GreaterThanOrEqual
	}
}
