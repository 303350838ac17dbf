using System;

/// <summary>
/// Hit points of a vehicle or obstacle. Damage is ignored while invulnerable unless it pierces; a
/// shield takes one hit.
/// </summary>
public class Health : IModelComponent
{
	public float MaxHealth;
	public float CurrentHealth;

	public bool IsInvulnerable;

	/// <summary>
	/// A shield takes the next hit that does not pierce, and goes.
	/// </summary>
	public bool HasShield { get; private set; }

	/// <summary>
	/// Fired with the new health and the damage taken.
	/// </summary>
	public readonly Command<float, float> OnHealthChanged = new Command<float, float>();
	public readonly Command<DamageSource> OnDeath = new Command<DamageSource>();
	public readonly Command OnShieldActivated = new Command();
	public readonly Command OnShieldDepleted = new Command();

	public bool IsAlive
	{
		get { return CurrentHealth > 0f; }
	}

	public float HealthPercentage
	{
		get { return MaxHealth > 0f ? CurrentHealth / MaxHealth : 0f; }
	}

	public void Init()
	{
		CurrentHealth = MaxHealth;
		IsInvulnerable = false;
	}

	public void Tick(float deltaTime)
	{
	}

	public void TakeDamage(float damage, DamageSource source, bool piercing = false)
	{
		if (!IsAlive || damage <= 0f || (IsInvulnerable && !piercing))
		{
			return;
		}

		if (HasShield && !piercing)
		{
			HasShield = false;
			OnShieldDepleted.Fire();
			return;
		}

		float taken = Math.Min(damage, CurrentHealth);
		CurrentHealth -= taken;
		OnHealthChanged.Fire(CurrentHealth, taken);

		if (!IsAlive)
		{
			CurrentHealth = 0f;
			OnDeath.Fire(source);
		}
	}

	public void ActivateShield()
	{
		HasShield = true;
		OnShieldActivated.Fire();
	}

	public void Kill(DamageSource source, bool piercing = false)
	{
		TakeDamage(CurrentHealth, source, piercing);
	}

	public void PoolReset()
	{
		MaxHealth = 0f;
		CurrentHealth = 0f;
		IsInvulnerable = false;
		HasShield = false;
	}
}
