/// <summary>
/// Shown while racing.
/// </summary>
public class PlayingHUD : BaseHUD
{
	public override bool IsRequiredState(GameSessionModel.GameState state)
	{
		return state == GameSessionModel.GameState.Playing;
	}
}
