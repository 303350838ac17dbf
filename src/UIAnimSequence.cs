using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Plays its list of UIAnimSequenceStep as one DOTween sequence. Each trigger starts again from
/// the pose the targets had before the first one.
/// </summary>
public class UIAnimSequence : MonoBehaviour
{
	/// <summary>
	/// Which starting values of an object a sequence has already prepared.
	/// </summary>
	[Flags]
	public enum PreparedFlags
	{
		None = 0,
		Position = 1 << 0,
		Rotation = 1 << 1,
		Scale = 1 << 2,
		Alpha = 1 << 3,
		Active = 1 << 4
	}

	[Serializable]
	public class SequenceEvents
	{
		public UnityEvent OnSequenceComplete = new UnityEvent();
	}

	/// <summary>
	/// A step of another sequence triggering with this tag starts this one.
	/// </summary>
	public string SequenceTag = string.Empty;

	/// <summary>
	/// Starts the sequence every time the object is enabled.
	/// </summary>
	public bool PlayOnEnable;

	public List<UIAnimSequenceStep> Steps = new List<UIAnimSequenceStep>();

	public SequenceEvents Events = new SequenceEvents();

	private Sequence ActiveSequence;
	private bool StartCached;

	protected void OnEnable()
	{
		if (PlayOnEnable)
		{
			OnTriggerSequence();
		}
	}

	public Sequence OnTriggerSequence()
	{
		if (ActiveSequence != null)
		{
			ActiveSequence.Kill();
			ActiveSequence = null;
		}
		CacheStart();

		Sequence sequence = DOTween.Sequence();
		Prepare(sequence);

		float lastPosition = 0f;
		for (int i = 0; i < Steps.Count; i++)
		{
			UIAnimSequenceStep step = Steps[i];
			float position = step.ContinueType == UIAnimSequenceStep.FlowTypes.StartWithPrevious ? lastPosition : sequence.Duration(false);
			step.DoCallbacks(sequence, position);
			step.DoSequence(sequence);
			lastPosition = position;
		}
		sequence.AppendCallback(() => Events.OnSequenceComplete.Invoke());

		ActiveSequence = sequence;
		return sequence;
	}

	public void OnTriggerSequence(string sequenceTag)
	{
		if (sequenceTag == SequenceTag)
		{
			OnTriggerSequence();
		}
	}

	/// <summary>
	/// Captures the targets' starting pose; with prepare, also puts them in the pose the sequence
	/// starts from (e.g. hides what it makes appear).
	/// </summary>
	public void PreloadSequence(bool prepare = false)
	{
		CacheStart();
		if (prepare)
		{
			Sequence sequence = DOTween.Sequence();
			Prepare(sequence);
			sequence.Complete(true);
		}
	}

	public bool IsPlaying()
	{
		return ActiveSequence != null && ActiveSequence.IsPlaying();
	}

	/// <summary>
	/// Jumps the running sequence to its end.
	/// </summary>
	public void Skip(bool withCallbacks)
	{
		if (ActiveSequence != null)
		{
			ActiveSequence.Complete(withCallbacks);
		}
	}

	private void CacheStart()
	{
		for (int i = 0; i < Steps.Count; i++)
		{
			if (StartCached)
			{
				Steps[i].Reset();
			}
			Steps[i].CacheStart();
		}
		StartCached = true;
	}

	private void Prepare(Sequence sequence)
	{
		Dictionary<object, PreparedFlags> preparedMap = new Dictionary<object, PreparedFlags>();
		for (int i = 0; i < Steps.Count; i++)
		{
			Steps[i].PrepSequence(sequence, preparedMap);
		}
	}
}
