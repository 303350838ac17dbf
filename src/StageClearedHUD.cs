/// <summary>
/// Shown while the stage-clear slow-down plays; once it has played, the race finishes.
/// </summary>
public class StageClearedHUD : BaseHUD
{
	// The flash, the slow motion and the road coming to a stop take about two seconds.
	private const float kStageClearedDuration = 3.0f;

	private Timer Timer = new Timer();

	public override bool IsRequiredState(GameSessionModel.GameState state)
	{
		return state == GameSessionModel.GameState.StageComplete;
	}

	public override void OnActivated()
	{
		Timer.Start(kStageClearedDuration);
	}

	protected override void Update()
	{
		base.Update();

		if (Timer.Finished)
		{
			GameSession.State = GameSessionModel.GameState.Finished;
		}
	}
}
