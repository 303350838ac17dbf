using System.Collections.Generic;
using com.torvinex.pangolin.config;

/// <summary>
/// Puts pickups on the road and reports them spawned (with the runner that dropped them) and
/// collected.
/// </summary>
public class PickupSpawnerStrategy : ITickable
{
	public readonly Command<PickupModel, IRoadRunner> OnPickupSpawned = new Command<PickupModel, IRoadRunner>();
	public readonly Command<PickupModel, IRoadRunner> OnPickupCollected = new Command<PickupModel, IRoadRunner>();

	private GameSessionModel GameSession;

	private readonly List<VehicleModel> Drops = new List<VehicleModel>();

	public void Init(GameSessionModel gameSession, IPangolinCoroutineRunner coroutineRunner)
	{
		GameSession = gameSession;
		GameSession.OnVehicleDestroyed.AddListener(OnVehicleDestroyed);
	}

	/// <summary>
	/// Every enemy vehicle killed drops one pickup, picked at random from the config's pickups,
	/// where it died.
	/// </summary>
	public void Tick(float deltaTime)
	{
		PickupTemplate[] templates = GameConfigHandler.Instance.Data.PickupDatabase;
		foreach (VehicleModel vehicle in Drops)
		{
			PickupTemplate template = GameSessionModel.SelectWeighted(templates.Length, i => 1f, i => templates[i]);
			if (template != null)
			{
				PickupModel pickup = GameSession.CreatePickupModel(template, vehicle);
				OnPickupSpawned.Fire(pickup, vehicle);
			}
		}
		Drops.Clear();
	}

	private void OnVehicleDestroyed(VehicleModel vehicle)
	{
		if (vehicle.Team == Teams.Enemy && !vehicle.Health.IsAlive)
		{
			Drops.Add(vehicle);
		}
	}
}
