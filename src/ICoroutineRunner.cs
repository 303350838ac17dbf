using System.Collections;
using UnityEngine;

/// <summary>
/// Something that runs coroutines, like a MonoBehaviour.
/// </summary>
public interface ICoroutineRunner
{
	Coroutine StartCoroutine(IEnumerator routine);
	void StopCoroutine(Coroutine routine);
	void StopCoroutine(IEnumerator routine);
	void StopAllCoroutines();
}
