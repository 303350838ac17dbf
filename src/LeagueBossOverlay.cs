/// <summary>
/// Hidden overlay that appears when the league promotion boss spawns.
/// </summary>
public class LeagueBossOverlay : OverlayWidget
{
	public override void Init(GameSessionModel gameSession)
	{
		base.Init(gameSession);
		GameSession.OnBossSpawned.AddListener(OnBossSpawned);
	}

	protected void OnDestroy()
	{
		GameSession.OnBossSpawned.RemoveListener(OnBossSpawned);
	}

	private void OnBossSpawned(VehicleModel boss)
	{
		if (GameSession.IsLeaguePromotionBoss)
		{
			ShowOverlay();
		}
	}
}
