using System;
using System.Collections.Generic;

/// <summary>
/// A multicast signal without arguments. Listeners run in the order they were added; a listener may
/// add or remove listeners while the command fires.
/// </summary>
public class Command
{
	private readonly List<Action> _listeners = new List<Action>();

	public void AddListener(Action listener)
	{
		_listeners.Add(listener);
	}

	public void RemoveListener(Action listener)
	{
		_listeners.Remove(listener);
	}

	public void ClearListeners()
	{
		_listeners.Clear();
	}

	public void Fire()
	{
		foreach (var listener in _listeners.ToArray())
		{
			listener();
		}
	}
}

/// <summary>
/// A multicast signal with one argument.
/// </summary>
public class Command<T>
{
	private readonly List<Action<T>> _listeners = new List<Action<T>>();

	public void AddListener(Action<T> listener)
	{
		_listeners.Add(listener);
	}

	public void RemoveListener(Action<T> listener)
	{
		_listeners.Remove(listener);
	}

	public bool HasTrigger(Action<T> listener)
	{
		return _listeners.Contains(listener);
	}

	public void ClearListeners()
	{
		_listeners.Clear();
	}

	public void Fire(T arg)
	{
		foreach (var listener in _listeners.ToArray())
		{
			listener(arg);
		}
	}
}

/// <summary>
/// A multicast signal with two arguments.
/// </summary>
public class Command<T1, T2>
{
	private readonly List<Action<T1, T2>> _listeners = new List<Action<T1, T2>>();

	public void AddListener(Action<T1, T2> listener)
	{
		_listeners.Add(listener);
	}

	public void RemoveListener(Action<T1, T2> listener)
	{
		_listeners.Remove(listener);
	}

	public void Fire(T1 arg1, T2 arg2)
	{
		foreach (var listener in _listeners.ToArray())
		{
			listener(arg1, arg2);
		}
	}
}
