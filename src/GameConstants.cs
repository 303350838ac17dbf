/*
 * Fixed lane, road, screen and movement dimensions, with the road's width and left edge derived
 * from the lane values.
 */
using System;

public class GameConstants
{
	public const Int32 NumLanes = 5;
	public const Int32 LaneWidth = 187;
	
    /// <summary>
    /// 187 * 5 = 935, computed in integers and then stored as a float.
    /// </summary>
    public const float RoadWidth = LaneWidth * NumLanes;
    /// <summary>
    /// Centres the road on zero: -935 / 2 = -467.5.
    /// </summary>
    public const float RoadStart = -RoadWidth / 2;
    public const float VerticalLaneWidth = 160.0f;
    public const float VerticalLaneStart = 400.0f;
    public const float VerticalLaneWindow = 0.5f;

    public const float VirtualScreenHeight = 1600;

    public const Single SecondsTillNextZone = 150;

    public const Single MinMovementPerInch = 400;

    public const Single MaxMovementPerInch = 500;

    public const Int32 PixelsPerUnit = 100;
}
