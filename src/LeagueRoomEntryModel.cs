/// <summary>
/// One player (or the boss) of the league room as the race shows it.
/// </summary>
public class LeagueRoomEntryModel
{
	public string Clide { get; set; }
	public string Name { get; set; }
	public string PortraitSprite { get; set; }
	public int Level { get; set; }
	public long Score { get; set; }
}
