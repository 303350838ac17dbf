using System.Collections;
using UnityEngine;

/// <summary>
/// The app's persistent coroutine runner; named coroutines outlive scene loads.
/// </summary>
public interface IPangolinCoroutineRunner : ICoroutineRunner
{
	GameObject gameObject { get; }
	Coroutine StartProfiledCoroutine(string name, IEnumerator enumerator);
}
