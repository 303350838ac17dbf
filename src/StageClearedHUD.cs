/// <summary>
/// Shown while the stage-clear slow-down plays.
/// </summary>
public class StageClearedHUD : BaseHUD
{
	public override bool IsRequiredState(GameSessionModel.GameState state)
	{
		return state == GameSessionModel.GameState.StageComplete;
	}
}
