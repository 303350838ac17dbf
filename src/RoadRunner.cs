using UnityEngine;

/// <summary>
/// Where something is on the road: Position is the lateral offset from the centre (lane space
/// -467.5 to 467.5), Distance is how far up the screen (0 to 1600).
/// </summary>
public class RoadRunner : IModelComponent
{
	public float Position;
	public float Distance;
	public float LateralSpeed;

	public Vector2 Location
	{
		get { return new Vector2(Position, Distance); }
	}

	/// <summary>
	/// Location scaled to 0..1 across the road width and along the road length.
	/// </summary>
	public Vector2 Normalised
	{
		get { return new Vector2((Position + GameConstants.RoadWidth * 0.5f) / GameConstants.RoadWidth, Distance / GameConstants.VirtualScreenHeight); }
	}

	public void Tick(float deltaTime)
	{
	}

	public void PoolReset()
	{
		Position = 0f;
		Distance = 0f;
		LateralSpeed = 0f;
	}
}
