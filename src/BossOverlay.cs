/// <summary>
/// Hidden overlay that appears when a zone boss spawns.
/// </summary>
public class BossOverlay : OverlayWidget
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
		if (!GameSession.IsLeaguePromotionBoss)
		{
			ShowOverlay();
		}
	}
}
