/*
 * Three obstacle spawn choices: FixedPosition, RandomPosition or PlayerPosition.
 */
namespace com.torvinex.pangolin.config {
	public enum ObstacleSpawnType {
		FixedPosition,
		RandomPosition,
		PlayerPosition
	}
}
