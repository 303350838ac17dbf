using UnityEngine;

namespace com.torvinex.utils
{
	/// <summary>
	/// A component told when its object is taken from a GameObjectPool (OnPoolAwake) and when it
	/// goes back (OnPoolSleep).
	/// </summary>
	public interface IPoolableGameObject
	{
		GameObject gameObject { get; }

		void OnPoolAwake();

		void OnPoolSleep();
	}
}
