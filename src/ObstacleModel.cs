/*
 * Holds the state of one pooled obstacle: its road and foreshadow positions, buffs, health,
 * weapons, team and lane-following speed. Init wires these parts to the session and template,
 * registers them as components so the controller's TickComponents advances them, and sets the team
 * to Enemy. PoolReset clears them again for reuse. Collisions are handed to the controller, and
 * dodges are relayed to the other party.
 */
using com.torvinex.pangolin.config;
using UnityEngine;

public class ObstacleModel : BaseModel<ObstacleTemplate, ObstacleController>, ICollidable, IDodgeable, ITeamMember, IRoadRunner, IIdentifiable
{
	public float FollowSpeed;

	public bool Flipped;

	public readonly RoadRunner runner = new RoadRunner();

	public readonly Buffable Buffs = new Buffable();

	public readonly Health Health = new Health();

	public readonly WeaponSystem Weapons = new WeaponSystem();

	public readonly RoadRunner ForeshadowRunner = new RoadRunner();

	public GameSessionModel GameSession { get; private set; }

	public RoadRunner Runner
	{
		get
		{
			return this.runner;
		}
	}

	public Teams Team { get; set; }

	public void Init(GameSessionModel gameSessionModel)
	{
		this.GameSession = gameSessionModel;
		this.Team = Teams.Enemy;
		this.Runner.PoolReset();
		this.Weapons.Init(this.GameSession, this, this.Definition.weaponHardpoints, this.Runner);
		this.Health.Init();
		this.Buffs.Init(this.Health);
		this.Components.Add(this.Runner);
		this.Components.Add(this.ForeshadowRunner);
		this.Components.Add(this.Health);
		this.Components.Add(this.Buffs);
		this.Components.Add(this.Weapons);
	}

	public override void PoolReset()
	{
		base.PoolReset();
		this.GameSession = null;
		this.Runner.PoolReset();
		this.Health.PoolReset();
		this.Buffs.PoolReset();
		this.Weapons.PoolReset();
		this.ForeshadowRunner.PoolReset();
		this.Team = Teams.Friendly;
		this.FollowSpeed = 0f;
		this.Flipped = false;
	}

	public void OnCollision(ICollidable other)
	{
		base.Controller.HandleCollision(other);
	}

	public void OnDodge(IDodgeable other, Vector3 position)
	{
		// Relays the dodge back to the other object with this obstacle as its partner.
		other.OnDodge(this, position);
	}

	public DamageSource GetDamageSource()
	{
		// The damage source is tagged "collision", and its id is null when no template is set.
		return new DamageSource
		{
			type = "collision",
			id = ((this.Definition != null) ? this.Definition.id : null)
		};
	}
}
