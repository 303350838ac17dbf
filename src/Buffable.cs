using System;
using System.Collections.Generic;
using com.torvinex.pangolin.config;

/// <summary>
/// The buffs active on a vehicle or obstacle, and the modifiers they add up to: bonuses are summed,
/// modifiers multiplied, flags set by any buff.
/// </summary>
public class Buffable : IModelComponent
{
	public readonly Command<BuffTemplate> OnBuffActivatedEvent = new Command<BuffTemplate>();
	public readonly Command<BuffTemplate> OnBuffDeactivatedEvent = new Command<BuffTemplate>();

	private readonly List<BuffModel> _buffs = new List<BuffModel>();

	private Health _health;

	public float DifficultyBonus { get { return Sum(t => t.difficultyBonus); } }
	public float DifficultyModifier { get { return Product(t => t.difficultyModifier); } }
	public float DamageModifier { get { return Product(t => t.damageModifier); } }
	public float SpeedBonus { get { return Sum(t => t.speedBonus); } }
	public float SpeedModifier { get { return Product(t => t.speedModifier); } }
	public float ShotCountModifier { get { return Product(t => t.shotCountModifier); } }
	public int ExtraShots { get { return (int)Sum(t => t.extraShots); } }
	public float FireRateModifier { get { return Product(t => t.fireRateModifier); } }
	public float ScoreModifier { get { return Product(t => t.scoreModifier); } }
	public float CollisionScaleModifier { get { return Product(t => t.collisionScaleModifier); } }
	public float XPModifier { get { return Product(t => t.xpModifier); } }
	public bool Piercing { get { return _buffs.Exists(b => b.Template.piercing); } }
	public bool Critical { get { return _buffs.Exists(b => b.Template.critical); } }
	public bool Zoom { get { return _buffs.Exists(b => b.Template.zoom); } }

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

	/// <summary>
	/// Bonuses of the active buffs add up.
	/// </summary>
	private float Sum(Func<BuffTemplate, float> value)
	{
		float sum = 0f;
		foreach (BuffModel buff in _buffs)
		{
			sum += value(buff.Template);
		}
		return sum;
	}

	/// <summary>
	/// Modifiers of the active buffs multiply; with none the modifier is 1.
	/// </summary>
	private float Product(Func<BuffTemplate, float> value)
	{
		float product = 1f;
		foreach (BuffModel buff in _buffs)
		{
			product *= value(buff.Template);
		}
		return product;
	}
}
