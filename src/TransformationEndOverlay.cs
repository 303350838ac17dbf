/// <summary>
/// Hidden overlay that appears when the transformation vehicle is gone.
/// </summary>
public class TransformationEndOverlay : OverlayWidget
{
	public override void Init(GameSessionModel gameSession)
	{
		base.Init(gameSession);
		GameSession.OnVehicleDestroyed.AddListener(OnVehicleDestroyed);
	}

	protected void OnDestroy()
	{
		GameSession.OnVehicleDestroyed.RemoveListener(OnVehicleDestroyed);
	}

	private void OnVehicleDestroyed(VehicleModel vehicle)
	{
		if (vehicle.IsTransformation)
		{
			ShowOverlay();
		}
	}
}
