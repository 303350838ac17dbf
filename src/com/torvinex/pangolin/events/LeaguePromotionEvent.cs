/*
 * Payload class with one public int, League, and no behavior.
 */
namespace com.torvinex.pangolin.events
{
	public class LeaguePromotionEvent
	{
		public int League;
	}
}
