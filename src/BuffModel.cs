using com.torvinex.pangolin.config;

/// <summary>
/// One active stack of a buff on a Buffable.
/// </summary>
public class BuffModel
{
	public BuffTemplate Template;
}
