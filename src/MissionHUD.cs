/// <summary>
/// Shown while the race's missions are resolved.
/// </summary>
public class MissionHUD : BaseHUD
{
	public override bool IsRequiredState(GameSessionModel.GameState state)
	{
		return state == GameSessionModel.GameState.Missions;
	}
}
