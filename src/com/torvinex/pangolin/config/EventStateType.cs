/*
 * Four event states, declared from Inactive through Starting and Active to Finished.
 */
namespace com.torvinex.pangolin.config {
	public enum EventStateType {
		Inactive,
		Starting,
		Active,
		Finished
	}
}
