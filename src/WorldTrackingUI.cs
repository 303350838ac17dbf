using com.torvinex.unityui;
using com.torvinex.utils;
using UnityEngine;

/// <summary>
/// A pooled world tracker (health bars, score pop-ups); Release gives it back to its pool.
/// </summary>
public class WorldTrackingUI : SAUIWorldTracker, IPoolableGameObject
{
	public void Release()
	{
		PooledGameObject.Release(gameObject);
	}

	public void OnPoolAwake()
	{
	}

	public void OnPoolSleep()
	{
		LoseTracking();
	}

	GameObject IPoolableGameObject.gameObject
	{
		get { return gameObject; }
	}
}
