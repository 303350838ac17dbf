/// <summary>
/// The last results panel: the race score.
/// </summary>
public class ScoreResults : BaseResults
{
}
