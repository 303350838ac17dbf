/*
 * Extension helpers that toggle active state only on objects that exist, reuse or add a component,
 * and destroy objects or an object's children.
 */
using UnityEngine;

public static class GameObjectUtils
{
	public static void SetActiveIfExists(this GameObject target, bool activeState)
	{
		// Unity's overloaded null check also skips objects already destroyed.
		if (target != null)
		{
			target.SetActive(activeState);
		}
	}

	public static void SetActiveIfExists(this Component target, bool activeState)
	{
		if (target != null)
		{
			target.gameObject.SetActive(activeState);
		}
	}

	public static void Destroy(Object target)
	{
		Object.Destroy(target);
	}

	public static T AddMissingComponent<T>(this GameObject target) where T : Component
	{
		T component = target.GetComponent<T>();
		// A second call finds the first call's component, so no duplicate is added.
		return component != null ? component : target.AddComponent<T>();
	}

	public static void DestroyChildren(this GameObject target)
	{
		foreach (Transform child in target.transform)
		{
			// Destruction takes effect after the current update, so the loop still walks every
			// child.
			Object.Destroy(child.gameObject);
		}
	}
}
