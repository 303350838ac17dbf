using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs queued coroutine sequences one after another on a coroutine runner. Pausing holds back
/// the next sequence (the running one finishes); resuming carries on with the queue.
/// </summary>
public class SequenceRunner
{
	private readonly List<Func<IEnumerator>> _queue = new List<Func<IEnumerator>>();
	private bool _paused;
	private int _generation;

	/// <summary>
	/// Starts working through the queue on runner. A later Activate replaces the earlier loop.
	/// </summary>
	public void Activate(IPangolinCoroutineRunner runner)
	{
		_generation++;
		runner.StartProfiledCoroutine("SequenceRunner", Run(_generation));
	}

	public void Pause(bool paused)
	{
		_paused = paused;
	}

	public void QueueAppend(Func<IEnumerator> sequence)
	{
		_queue.Add(sequence);
	}

	public void QueueAppend<T>(Func<T, IEnumerator> sequence, T arg)
	{
		_queue.Add(() => sequence(arg));
	}

	public void QueueAppend<T1, T2, T3>(Func<T1, T2, T3, IEnumerator> sequence, T1 arg1, T2 arg2, T3 arg3)
	{
		_queue.Add(() => sequence(arg1, arg2, arg3));
	}

	public void QueueAppend<T1, T2, T3, T4>(Func<T1, T2, T3, T4, IEnumerator> sequence, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
	{
		_queue.Add(() => sequence(arg1, arg2, arg3, arg4));
	}

	/// <summary>
	/// Puts the sequence at the front of the queue, so it runs next.
	/// </summary>
	public void InsertAppend<T>(Func<T, IEnumerator> sequence, T arg)
	{
		_queue.Insert(0, () => sequence(arg));
	}

	private IEnumerator Run(int generation)
	{
		while (generation == _generation)
		{
			if (_paused || _queue.Count == 0)
			{
				yield return null;
				continue;
			}

			Func<IEnumerator> next = _queue[0];
			_queue.RemoveAt(0);

			yield return next();
		}
	}
}
