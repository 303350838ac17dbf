/*
 * Once Init has run, listens to the session's create and destroy events and keeps one view per
 * model in a dictionary for each kind, plus a single Views list that Tick walks. An obstacle can
 * get both an obstacle view and a foreshadow view under the same model key. On a destroy event the
 * view leaves both its dictionary and Views before it is let go, and a model that has no view is
 * ignored.
 */
using System.Collections.Generic;
using com.torvinex.utils;
using UnityEngine;

/// <summary>
/// Makes a view for each vehicle, obstacle and drone the session creates, ticks the views each
/// frame and lets them go when their model is destroyed.
/// </summary>
public class ViewManager : MonoBehaviour
{
	private GameSessionModel GameSession;
	private GameObjectPool Pool;

	private readonly Dictionary<VehicleModel, VehicleView> VehicleViews = new Dictionary<VehicleModel, VehicleView>();
	private readonly Dictionary<ObstacleModel, ObstacleView> ObstacleViews = new Dictionary<ObstacleModel, ObstacleView>();
	private readonly Dictionary<ObstacleModel, ForeshadowView> ForeshadowViews = new Dictionary<ObstacleModel, ForeshadowView>();
	private readonly Dictionary<DroneModel, DroneView> DroneViews = new Dictionary<DroneModel, DroneView>();
	private readonly List<ITickable> Views = new List<ITickable>();

	/// <summary>
	/// Scale that makes a sprite spriteHeight units tall stand worldSize units tall.
	/// </summary>
	public static float CalculateWorldScale(float worldSize, float spriteHeight)
	{
		return worldSize / spriteHeight;
	}

	public void Init(GameSessionModel gameSession)
	{
		GameSession = gameSession;
		// This pool is passed to every MakeView call and is parented under this object with
		// worldPositionStays false.
		Pool = new GameObject("ViewPool", typeof(GameObjectPool)).GetComponent<GameObjectPool>();
		Pool.transform.SetParent(transform, false);

		GameSession.OnVehicleCreated.AddListener(OnVehicleCreated);
		GameSession.OnVehicleDestroyed.AddListener(OnVehicleDestroyed);
		GameSession.OnObstacleCreated.AddListener(OnObstacleCreated);
		GameSession.OnObstacleDestroyed.AddListener(OnObstacleDestroyed);
		GameSession.OnDroneCreated.AddListener(OnDroneCreated);
		GameSession.OnDroneDestroyed.AddListener(OnDroneDestroyed);
	}

	protected void OnDestroy()
	{
		// Init never ran, so no listeners were added and there are none to remove.
		if (GameSession == null)
		{
			return;
		}
		GameSession.OnVehicleCreated.RemoveListener(OnVehicleCreated);
		GameSession.OnVehicleDestroyed.RemoveListener(OnVehicleDestroyed);
		GameSession.OnObstacleCreated.RemoveListener(OnObstacleCreated);
		GameSession.OnObstacleDestroyed.RemoveListener(OnObstacleDestroyed);
		GameSession.OnDroneCreated.RemoveListener(OnDroneCreated);
		GameSession.OnDroneDestroyed.RemoveListener(OnDroneDestroyed);
	}

	public void Tick(float deltaTime)
	{
		// Views are ticked in the order they were added.
		for (int i = 0; i < Views.Count; i++)
		{
			Views[i].Tick(deltaTime);
		}
	}

	private void OnVehicleCreated(VehicleModel model)
	{
		VehicleView view = VehicleView.MakeView(model, gameObject, Pool);
		// MakeView may return null; the model then gets no entry, and its destroy event finds
		// nothing to do.
		if (view != null)
		{
			VehicleViews[model] = view;
			Views.Add(view);
		}
	}

	private void OnVehicleDestroyed(VehicleModel model)
	{
		VehicleView view;
		if (VehicleViews.TryGetValue(model, out view))
		{
			// The view leaves both collections before Explode and Release, so Tick never reaches a
			// view that has gone back to the pool.
			VehicleViews.Remove(model);
			Views.Remove(view);
			view.Explode();
			view.PooledObject.Release();
		}
	}

	private void OnObstacleCreated(ObstacleModel model)
	{
		ObstacleView view = ObstacleView.MakeView(model, gameObject, Pool);
		if (view != null)
		{
			ObstacleViews[model] = view;
			Views.Add(view);
		}

		// The foreshadow view is made whether or not the obstacle view was, so either one may
		// exist without the other.
		ForeshadowView foreshadow = ForeshadowView.MakeView(model, gameObject, Pool);
		if (foreshadow != null)
		{
			ForeshadowViews[model] = foreshadow;
			Views.Add(foreshadow);
		}
	}

	private void OnObstacleDestroyed(ObstacleModel model)
	{
		ObstacleView view;
		if (ObstacleViews.TryGetValue(model, out view))
		{
			ObstacleViews.Remove(model);
			Views.Remove(view);
			view.Explode();
			view.PooledObject.Release();
		}

		ForeshadowView foreshadow;
		if (ForeshadowViews.TryGetValue(model, out foreshadow))
		{
			ForeshadowViews.Remove(model);
			Views.Remove(foreshadow);
			// Foreshadow views go back to the pool without an Explode call.
			foreshadow.PooledObject.Release();
		}
	}

	private void OnDroneCreated(DroneModel model)
	{
		DroneView view = DroneView.MakeView(model, gameObject, Pool);
		if (view != null)
		{
			DroneViews[model] = view;
			Views.Add(view);
		}
	}

	private void OnDroneDestroyed(DroneModel model)
	{
		DroneView view;
		if (DroneViews.TryGetValue(model, out view))
		{
			DroneViews.Remove(model);
			Views.Remove(view);
			// Drone views are let go through their own Destroy, not through Explode and
			// PooledObject.Release.
			view.Destroy();
		}
	}
}
