/// <summary>
/// Hidden overlay that appears when a league rival is spawned on the road.
/// </summary>
public class RivalAppearsOverlay : OverlayWidget
{
	public override void Init(GameSessionModel gameSession)
	{
		base.Init(gameSession);
		GameSession.AIVehicleSpawnStrategy.OnRivalSpawned.AddListener(OnRivalSpawned);
	}

	protected void OnDestroy()
	{
		GameSession.AIVehicleSpawnStrategy.OnRivalSpawned.RemoveListener(OnRivalSpawned);
	}

	private void OnRivalSpawned(int lane, LeagueRoomEntryModel rival)
	{
		ShowOverlay();
	}
}
