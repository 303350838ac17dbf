/*
 * Recycles prefab instances using one stack per prefab of inactive PooledGameObjects parented
 * under the pool. TryGet pops a live instance or instantiates one through Create, which records
 * Pool and Prefab on it. TryGet then reparents and activates the instance and calls OnPoolAwake;
 * Put calls OnPoolSleep, deactivates and reparents the instance, and pushes it back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.torvinex.utils
{
	/// <summary>
	/// Keeps released instances per prefab, inactive under the pool's object, and hands them out
	/// again before instantiating new ones.
	/// </summary>
	public class GameObjectPool : MonoBehaviour
	{
		/// <summary>
		/// Stacks, so the most recently put instance is the first reused.
		/// </summary>
		private readonly Dictionary<GameObject, Stack<PooledGameObject>> _free = new Dictionary<GameObject, Stack<PooledGameObject>>();

		public void PrePool(GameObject prefab, int count)
		{
			for (int i = 0; i < count; i++)
			{
				// Pre-pooled instances go through Put, so they start inactive and receive
				// OnPoolSleep.
				Put(Create(prefab, transform));
			}
		}

		public PooledGameObject TryGet(GameObject prefab)
		{
			return TryGet(prefab, null);
		}

		public PooledGameObject TryGet(GameObject prefab, Transform parent)
		{
			PooledGameObject pooled = null;
			Stack<PooledGameObject> free;
			if (_free.TryGetValue(prefab, out free))
			{
				// Entries that compare null, such as destroyed objects, are dropped until a live
				// one is found or the stack empties.
				while (free.Count > 0 && pooled == null)
				{
					pooled = free.Pop();
				}
			}

			if (pooled == null)
			{
				pooled = Create(prefab, parent);
			}
			else
			{
				// A null parent moves the instance to the scene root.
				pooled.transform.SetParent(parent, false);
			}

			pooled.gameObject.SetActive(true);
			foreach (IPoolableGameObject poolable in pooled.GetComponents<IPoolableGameObject>())
			{
				poolable.OnPoolAwake();
			}
			return pooled;
		}

		public T TryGetC<T>(T prefab, Transform parent) where T : Component
		{
			// Keys on the component's GameObject, so it shares that prefab's stack.
			return TryGet(prefab.gameObject, parent).GetComponent<T>();
		}

		public void Put(PooledGameObject pooled)
		{
			foreach (IPoolableGameObject poolable in pooled.GetComponents<IPoolableGameObject>())
			{
				poolable.OnPoolSleep();
			}
			pooled.gameObject.SetActive(false);
			pooled.transform.SetParent(transform, false);

			Stack<PooledGameObject> free;
			if (!_free.TryGetValue(pooled.Prefab, out free))
			{
				free = new Stack<PooledGameObject>();
				_free[pooled.Prefab] = free;
			}
			free.Push(pooled);
		}

		private PooledGameObject Create(GameObject prefab, Transform parent)
		{
			GameObject instance = Instantiate(prefab);
			instance.transform.SetParent(parent, false);
			// A PooledGameObject already on the prefab is reused rather than a second one added.
			PooledGameObject pooled = instance.GetComponent<PooledGameObject>();
			if (pooled == null)
			{
				pooled = instance.AddComponent<PooledGameObject>();
			}
			pooled.Pool = this;
			pooled.Prefab = prefab;
			return pooled;
		}
	}
}
