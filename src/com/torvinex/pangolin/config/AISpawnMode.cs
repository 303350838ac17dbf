/*
 * Names four spawn modes: Random, or one of three lane groups.
 */
namespace com.torvinex.pangolin.config {
	public enum AISpawnMode {
		Random,
		RightSideLanes,
		BottomLanes,
		LeftSideLanes
	}
}
