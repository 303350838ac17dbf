using com.torvinex.pangolin.events;

/// <summary>
/// Hidden overlay that appears when a mission is completed during the race.
/// </summary>
public class MissionCompleteOverlay : OverlayWidget
{
	public override void Init(GameSessionModel gameSession)
	{
		base.Init(gameSession);
		GameSession.Player.EventBus.AddListener<MissionComplete>(OnMissionComplete, gameObject);
	}

	protected void OnDestroy()
	{
		GameSession.Player.EventBus.RemoveListener<MissionComplete>(OnMissionComplete);
	}

	private void OnMissionComplete(MissionComplete missionComplete)
	{
		ShowOverlay();
	}
}
