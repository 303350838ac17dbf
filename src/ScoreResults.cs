/// <summary>
/// The last results panel: the race score. It has nothing to play through, so it completes as soon
/// as it is shown.
/// </summary>
public class ScoreResults : BaseResults
{
	public override void Activate(bool playOut = true)
	{
		base.Activate(playOut);
		Complete();
	}
}
