/// <summary>
/// Hidden overlay that appears when the player turns into a transformation vehicle.
/// </summary>
public class TransformationOverlay : OverlayWidget
{
	public override void Init(GameSessionModel gameSession)
	{
		base.Init(gameSession);
		GameSession.OnTransformationSpawned.AddListener(OnTransformationSpawned);
	}

	protected void OnDestroy()
	{
		GameSession.OnTransformationSpawned.RemoveListener(OnTransformationSpawned);
	}

	private void OnTransformationSpawned(VehicleModel vehicle)
	{
		ShowOverlay();
	}
}
