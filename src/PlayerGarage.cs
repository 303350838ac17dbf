using System;
using System.Collections.Generic;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

/// <summary>
/// The vehicles and drones the player owns, with their upgrades, and the vehicle in use.
/// </summary>
public class PlayerGarage : IProfileComponent
{
	public enum UnlockDroneResult
	{
		Success,
		Error_AlreadyUnlocked,
	}

	public enum UpgradeDroneStarsResult
	{
		Success,
		Error_DroneNotUnlocked,
		Error_AlreadyAtMaximumStars,
	}

	public List<VehicleProfileTO> Vehicles = new List<VehicleProfileTO>();
	public List<DroneProfileTO> Drones = new List<DroneProfileTO>();
	public VehicleProfileTO CurrentVehicle { get; private set; }

	readonly PlayerProfile profile;

	public PlayerGarage(PlayerProfile profile)
	{
		this.profile = profile;
	}

	public void Dispose()
	{
	}

	public void PopulateFromTO(UserProfileTO userProfile)
	{
		Vehicles = new List<VehicleProfileTO>(userProfile.Vehicles);
		Drones = new List<DroneProfileTO>(userProfile.Drones);
		CurrentVehicle = Vehicles.Find(v => v.id == userProfile.CurrentVehicleId);
		if (CurrentVehicle == null)
		{
			CurrentVehicle = Vehicles.Find(v => v.Template == userProfile.CurrentVehicleTemplateId);
		}
	}

	public void PopulateToTO(UserProfileTO userProfile)
	{
		userProfile.Vehicles = Vehicles.ToArray();
		userProfile.Drones = Drones.ToArray();
		userProfile.CurrentVehicleId = CurrentVehicle == null ? string.Empty : CurrentVehicle.id;
		userProfile.CurrentVehicleTemplateId = CurrentVehicle == null ? string.Empty : CurrentVehicle.Template;
	}

	/// <summary>
	/// Adds the vehicle if it is not owned yet; the first vehicle owned becomes the current one.
	/// </summary>
	public void UnlockVehicle(VehicleTemplate template)
	{
		if (template == null)
		{
			return;
		}

		VehicleProfileTO vehicle = Vehicles.Find(v => v.Template == template.id);
		if (vehicle == null)
		{
			vehicle = new VehicleProfileTO { id = template.id, Template = template.id };
			Vehicles.Add(vehicle);
			profile.MarkDirty();
		}

		if (CurrentVehicle == null)
		{
			CurrentVehicle = vehicle;
		}
	}

	/// <summary>
	/// The vehicle's unmet availability requirements. VehicleTemplate carries no requirements, so
	/// the list is empty.
	/// </summary>
	public List<object> CheckVehicleUnlockValidation(VehicleTemplate template)
	{
		return new List<object>();
	}

	/// <summary>
	/// Gives an owned vehicle the upgrade at level 0 with one star, if it does not have it yet.
	/// </summary>
	public void UnlockVehicleUpgrade(VehicleTemplate template, UpgradeType type)
	{
		VehicleProfileTO vehicle = Vehicles.Find(v => v.Template == template.id);
		if (vehicle == null)
		{
			return;
		}

		if (AddUpgrade(ref vehicle.Upgrades, type))
		{
			profile.MarkDirty();
		}
	}

	public void UnlockDroneUpgrade(DroneTemplate template, UpgradeType type)
	{
		DroneProfileTO drone = Drones.Find(d => d.Template == template.id);
		if (drone == null)
		{
			return;
		}

		if (AddUpgrade(ref drone.Upgrades, type))
		{
			profile.MarkDirty();
		}
	}

	/// <summary>
	/// Adds the drone with its free upgrades (those without an unlock cost).
	/// </summary>
	public UnlockDroneResult UnlockDrone(DroneTemplate template)
	{
		if (Drones.Find(d => d.Template == template.id) != null)
		{
			return UnlockDroneResult.Error_AlreadyUnlocked;
		}

		DroneProfileTO drone = new DroneProfileTO { Template = template.id };
		foreach (UpgradeItem option in template.upgradeOptions)
		{
			if (option.unlockCost == null)
			{
				AddUpgrade(ref drone.Upgrades, option.upgradeType);
			}
		}
		Drones.Add(drone);
		profile.MarkDirty();

		return UnlockDroneResult.Success;
	}

	/// <summary>
	/// Adds a star to every upgrade of the drone that is below its template's star limit.
	/// </summary>
	public UpgradeDroneStarsResult UpgradeDroneStars(DroneTemplate template, OpTypes op = OpTypes.Real)
	{
		DroneProfileTO drone = Drones.Find(d => d.Template == template.id);
		if (drone == null)
		{
			return UpgradeDroneStarsResult.Error_DroneNotUnlocked;
		}

		List<UpgradeItem> upgradable = new List<UpgradeItem>();
		foreach (UpgradeItem item in drone.Upgrades)
		{
			UpgradeItem option = ArrayUtils.Find(template.upgradeOptions, s => s.upgradeType == item.upgradeType);
			if (option != null && item.stars < option.stars)
			{
				upgradable.Add(item);
			}
		}

		if (upgradable.Count == 0)
		{
			return UpgradeDroneStarsResult.Error_AlreadyAtMaximumStars;
		}

		if (op == OpTypes.Real)
		{
			foreach (UpgradeItem item in upgradable)
			{
				item.stars++;
			}
			profile.MarkDirty();
		}

		return UpgradeDroneStarsResult.Success;
	}

	/// <summary>
	/// The upgrade's level, or 0 when there is no vehicle or it lacks the upgrade.
	/// </summary>
	public int GetUpgradeLevel(VehicleProfileTO vehicle, UpgradeType type)
	{
		return vehicle == null ? 0 : GetLevel(vehicle.Upgrades, type);
	}

	public int GetUpgradeLevel(DroneProfileTO drone, UpgradeType type)
	{
		return drone == null ? 0 : GetLevel(drone.Upgrades, type);
	}

	static int GetLevel(UpgradeItem[] upgrades, UpgradeType type)
	{
		UpgradeItem item = ArrayUtils.Find(upgrades, s => s.upgradeType == type);
		return item == null ? 0 : item.level;
	}

	static bool AddUpgrade(ref UpgradeItem[] upgrades, UpgradeType type)
	{
		if (ArrayUtils.Exists(upgrades, s => s.upgradeType == type))
		{
			return false;
		}

		ArrayUtils.AddToArray(ref upgrades, new UpgradeItem { upgradeType = type, level = 0, stars = 1 });
		return true;
	}
}
