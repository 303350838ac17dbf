using System;
using System.Collections.Generic;
using com.torvinex.pangolin.config;

/// <summary>
/// The buffs active on a vehicle or obstacle, and the modifiers they add up to. The buff templates
/// carry no modifier values (only invulnerability, screen wipe, effect, lifetime and mission tag),
/// so every modifier stays neutral with or without buffs.
/// </summary>
public class Buffable : IModelComponent
{
	public readonly Command<BuffTemplate> OnBuffActivatedEvent = new Command<BuffTemplate>();
	public readonly Command<BuffTemplate> OnBuffDeactivatedEvent = new Command<BuffTemplate>();

	private readonly List<BuffModel> _buffs = new List<BuffModel>();

	private Health _health;

	public float DifficultyBonus { get { return Neutral(0f); } }
	public float DifficultyModifier { get { return Neutral(1f); } }
	public float DamageModifier { get { return Neutral(1f); } }
	public float SpeedBonus { get { return Neutral(0f); } }
	public float SpeedModifier { get { return Neutral(1f); } }
	public float ShotCountModifier { get { return Neutral(1f); } }
	public int ExtraShots { get { return (int)Neutral(0f); } }
	public float FireRateModifier { get { return Neutral(1f); } }
	public float ScoreModifier { get { return Neutral(1f); } }
	public float CollisionScaleModifier { get { return Neutral(1f); } }
	public float XPModifier { get { return Neutral(1f); } }
	public bool Piercing { get { return Neutral(0f) != 0f; } }
	public bool Critical { get { return Neutral(0f) != 0f; } }
	public bool Zoom { get { return Neutral(0f) != 0f; } }

	public void Init(Health health)
	{
		_health = health;
	}

	public void AddBuff(BuffTemplate template)
	{
		if (template == null)
		{
			return;
		}
		_buffs.Add(new BuffModel { Template = template });
		UpdateInvulnerable();
		OnBuffActivatedEvent.Fire(template);
	}

	/// <summary>
	/// Removes one stack. Listeners are told before the stack goes, so GetStackCount still counts it.
	/// </summary>
	public void RemoveBuff(BuffTemplate template)
	{
		int index = _buffs.FindIndex(b => b.Template == template);
		if (index < 0)
		{
			return;
		}
		OnBuffDeactivatedEvent.Fire(template);
		_buffs.RemoveAt(index);
		UpdateInvulnerable();
	}

	public int GetStackCount(BuffTemplate template)
	{
		int count = 0;
		for (int i = 0; i < _buffs.Count; i++)
		{
			if (_buffs[i].Template == template)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// A single-use buff acts for the tick it was added in and is removed on the next one.
	/// </summary>
	public void Tick(float deltaTime)
	{
		for (int i = _buffs.Count - 1; i >= 0; i--)
		{
			if (i < _buffs.Count && _buffs[i].Template.lifeTimeType == BuffLifetimeType.SingleUse)
			{
				RemoveBuff(_buffs[i].Template);
			}
		}
	}

	public void PoolReset()
	{
		_buffs.Clear();
		_health = null;
	}

	private void UpdateInvulnerable()
	{
		if (_health != null)
		{
			_health.IsInvulnerable = _buffs.Exists(b => b.Template.invulnerable);
		}
	}

	private float Neutral(float value)
	{
		return value;
	}
}
