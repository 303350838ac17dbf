/*
 * Shows this overlay when the session's world builder reports that a portal zone has been
 * activated. The listener is added in Init and removed in OnDestroy.
 */
using com.torvinex.pangolin.config;

public class NextZoneOverlay : OverlayWidget
{
	public override void Init(GameSessionModel gameSession)
	{
		base.Init(gameSession);
		GameSession.WorldBuilderStrategy.OnZoneChanged.AddListener(OnPortalActivated);
	}

	protected void OnDestroy()
	{
		GameSession.WorldBuilderStrategy.OnZoneChanged.RemoveListener(OnPortalActivated);
	}

	private void OnPortalActivated(ZoneTemplate zone, WorldBuilderStrategy.ZoneNotifyTypes notify)
	{
		// All other zone notifications are ignored.
		if (notify == WorldBuilderStrategy.ZoneNotifyTypes.PortalZoneActivated)
		{
			ShowOverlay();
		}
	}
}
