/*
 * Two ways a stat award applies: Set or Add.
 */
namespace com.torvinex.pangolin.config {
	public enum StatAwardType {
		Set,
		Add
	}
}
