using com.torvinex.pangolin.config;

/// <summary>
/// One piece of road (or overlay) laid by the world builder, in the zone it belongs to.
/// </summary>
public class RoadChunkModel
{
	public ZoneTemplate Zone { get; set; }
}
