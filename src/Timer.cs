using UnityEngine;

/// <summary>
/// Counts game time (Time.time) from Start. A timer never started, or reset, counts as finished.
/// </summary>
public class Timer
{
	private float _startTime;
	private float _duration;
	private bool _paused;
	private float _pausedAt;

	private float Elapsed
	{
		get { return (_paused ? _pausedAt : Time.time) - _startTime; }
	}

	public bool Finished
	{
		get { return Elapsed >= _duration; }
	}

	public void Start(float duration)
	{
		_startTime = Time.time;
		_duration = duration;
		_paused = false;
	}

	public void Reset()
	{
		_startTime = Time.time;
		_duration = 0f;
		_paused = false;
	}

	public void Pause()
	{
		if (!_paused)
		{
			_pausedAt = Time.time;
			_paused = true;
		}
	}

	public void Resume()
	{
		if (_paused)
		{
			_startTime += Time.time - _pausedAt;
			_paused = false;
		}
	}

	/// <summary>
	/// 0 at Start, 1 once finished.
	/// </summary>
	public float GetCompletionPercentage()
	{
		if (_duration <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01(Elapsed / _duration);
	}
}
