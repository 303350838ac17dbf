using UnityEngine;

/// <summary>
/// Put on a vehicle's collider objects so obstacles and lasers can find the vehicle they hit.
/// A dodge-only collider reports near misses instead of hits.
/// </summary>
public class VehicleCollisionEvent : MonoBehaviour
{
	public VehicleView ParentVehicle;
	public bool OnlySendDodgeEvent;
}
