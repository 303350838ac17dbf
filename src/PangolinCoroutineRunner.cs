/*
 * Runs Unity coroutines through wrapper iterators that step the caller's enumerator by hand and
 * yield each of its values to Unity unchanged. The extension method and the runner both use the
 * plain wrapper. The overload that takes an exception callback uses a wrapper that passes
 * exceptions thrown by MoveNext to that callback instead of letting them escape. Explicit
 * interface members forward to the MonoBehaviour's own coroutine methods.
 */
using System;
using System.Collections;
using UnityEngine;

public static class PangolinCoroutineExtensions
{
	public static Coroutine StartProfiledCoroutine(this MonoBehaviour component, string name, IEnumerator enumerator)
	{
		return component.StartCoroutine(PangolinCoroutineRunner.DebugCoroutineTask(name, enumerator));
	}
}

public class PangolinCoroutineRunner : MonoBehaviour, IPangolinCoroutineRunner, ICoroutineRunner
{
	public Coroutine StartProfiledCoroutine(string name, IEnumerator enumerator)
	{
		return StartCoroutine(DebugCoroutineTask(name, enumerator));
	}

	/// <summary>
	/// The wrapper yields nothing of its own and finishes the first time MoveNext returns false.
	/// </summary>
	internal static IEnumerator DebugCoroutineTask(string name, IEnumerator enumerator)
	{
		bool hasNext = false;
		do
		{
			hasNext = enumerator.MoveNext();
			if (hasNext)
			{
				yield return enumerator.Current;
			}
		}
		while (hasNext);
		yield break;
	}

	public Coroutine StartCoroutine(IEnumerator enumerator, Action<Exception> onException)
	{
		return StartCoroutine(CoroutineTask(enumerator, onException));
	}

	private static IEnumerator CoroutineTask(IEnumerator enumerator, Action<Exception> onException)
	{
		bool hasNext = false;
		do
		{
			try
			{
				hasNext = enumerator.MoveNext();
			}
			catch (Exception e)
			{
				onException(e);
			}

			if (hasNext)
			{
				yield return enumerator.Current;
			}
		}
		while (hasNext);
		yield break;
	}

	GameObject IPangolinCoroutineRunner.gameObject
	{
		get
		{
			return gameObject;
		}
	}

	Coroutine ICoroutineRunner.StartCoroutine(IEnumerator routine)
	{
		return StartCoroutine(routine);
	}

	void ICoroutineRunner.StopCoroutine(Coroutine routine)
	{
		StopCoroutine(routine);
	}

	void ICoroutineRunner.StopCoroutine(IEnumerator routine)
	{
		StopCoroutine(routine);
	}

	void ICoroutineRunner.StopAllCoroutines()
	{
		StopAllCoroutines();
	}
}
