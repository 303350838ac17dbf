using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using UnityEngine;

/// <summary>
/// One entry of the drone selector: a drone from the database, or the player's own drone.
/// </summary>
public class DroneItem : MonoBehaviour
{
	public DroneTemplate Template { get; private set; }

	public DroneProfileTO Profile { get; private set; }

	public void Init(DroneTemplate template)
	{
		Template = template;
		Profile = null;
	}

	public void Init(DroneProfileTO profile)
	{
		Profile = profile;
		Template = GameConfigHandler.Instance.Data.GetDroneDatabaseById(profile.Template);
	}
}
