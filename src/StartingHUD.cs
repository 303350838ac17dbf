using UnityEngine;

/// <summary>
/// Shown before the race starts; the first touch starts it.
/// </summary>
public class StartingHUD : BaseHUD
{
	public override bool IsRequiredState(GameSessionModel.GameState state)
	{
		return state == GameSessionModel.GameState.Starting;
	}

	protected override void Update()
	{
		base.Update();

		if (Input.GetMouseButtonDown(0))
		{
			GameSession.State = GameSessionModel.GameState.Playing;
		}
	}
}
