using com.torvinex.pangolin.config;

/// <summary>
/// One piece of road (or overlay) laid by the world builder, in the zone it belongs to: its
/// template and where it lies along the screen (Distance of its near end, Length along the road).
/// </summary>
public class RoadChunkModel
{
	public ZoneTemplate Zone { get; set; }

	public RoadChunkTemplate Template { get; set; }

	public float Distance { get; set; }

	public float Length
	{
		get { return Template.length; }
	}
}
