using UnityEngine;

namespace com.torvinex.utils
{
	/// <summary>
	/// Put on every object a GameObjectPool hands out; Release gives the object back to its pool,
	/// or destroys it when it has none.
	/// </summary>
	public class PooledGameObject : MonoBehaviour
	{
		public GameObjectPool Pool { get; set; }

		public GameObject Prefab { get; set; }

		public void Release()
		{
			if (Pool != null)
			{
				Pool.Put(this);
			}
			else
			{
				Destroy(gameObject);
			}
		}

		public static void Release(GameObject gameObject)
		{
			PooledGameObject pooled = gameObject.GetComponent<PooledGameObject>();
			if (pooled != null)
			{
				pooled.Release();
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
