/*
 * Tracks firing state for each weapon hardpoint of one vehicle and turns shoot requests into
 * projectiles or laser-shot events. Init creates one WeaponState per hardpoint. Tick re-aims each
 * hardpoint and counts down its cooldown. TryShoot fires only once that cooldown is below zero.
 * Projectiles are created through the game session, laser shots go to OnLaserBeamFired listeners,
 * and every volley raises OnHardpointFired afterwards. Init must run before Tick or TryShoot,
 * since both read WeaponStateMap and the team member given there.
 */
using UnityEngine;
using System.Collections.Generic;
using com.torvinex.pangolin.config;


public class WeaponSystem : IModelComponent, ITickable, ITeamMember
{

    public GameSessionModel GameSession = null;

    /// <summary>
    /// Carries one laser shot to OnLaserBeamFired listeners. OnCollision does nothing, so any
    /// effect of a hit is left to whoever receives the shot.
    /// </summary>
    public class LaserBeamShot : ICollidable, IIdentifiable
    {
        public WeaponTemplate WeaponTemplate;
        public WeaponHardpointItem WeaponHardPoint;
        public Buffable WeaponBuffs;
        public Vector2 LaunchPosition;
        public Vector2 LaunchVector;

        #region ICollidable

        public uint InstanceId
        {
            get;
            set;
        }

        public void OnCollision(ICollidable collider)
        {

        }

        /// <summary>
        /// Labels damage from this shot as type laser with the template's id, or a null id when no
        /// template is set.
        /// </summary>
        public DamageSource GetDamageSource()
        {
            return new DamageSource() { id = WeaponTemplate == null ? null : WeaponTemplate.id, type = "laser" };
        }

        #endregion

        /// <summary>
        /// Clears every field except InstanceId, so ids keep counting upward across reuse.
        /// </summary>
        public void PoolReset()
        {
            WeaponTemplate = null;
            WeaponHardPoint = null;
            WeaponBuffs = null;
            LaunchPosition = default(Vector2);
            LaunchVector = default(Vector2);
        }
    }

    /// <summary>
    /// NextShootTime is a countdown in seconds that Tick lowers and TryShoot resets. AmmoCount of
    /// -1 means not yet loaded from the template. RandomNumber lies in [-1, 1], spreads the aim and
    /// is re-rolled after each volley.
    /// </summary>
    public class WeaponState
    {
        public Vector2 AimDirection;
        public float NextShootTime;
        public int AmmoCount;
        public float RandomNumber;
    }

    #region Events

    public readonly Command<LaserBeamShot> OnLaserBeamFired = new Command<LaserBeamShot>();

    #endregion

    /// <summary>
    /// Keyed by hardpoint object reference, with one entry per hardpoint added in Init.
    /// </summary>
    public readonly Dictionary<WeaponHardpointItem, WeaponState> WeaponStateMap = new Dictionary<WeaponHardpointItem, WeaponState>();

    public WeaponHardpointItem[] Hardpoints;

    public readonly Command<WeaponHardpointItem> OnHardpointFired = new Command<WeaponHardpointItem>();

    //reusable for performance.
    private static LaserBeamShot tempLaserBeamShot = new LaserBeamShot();

    private ITeamMember TeamMember = null;
    /// <summary>
    /// Read through the member passed to Init, so it throws a NullReferenceException before Init or
    /// after PoolReset.
    /// </summary>
    public Teams Team { get { return TeamMember.Team; } }

    public RoadRunner Runner;

    /// <summary>
    /// Drops listeners and empties the state map for reuse. Hardpoints keeps its old array until
    /// the next Init replaces it.
    /// </summary>
    public void PoolReset()
    {
        OnLaserBeamFired.ClearListeners();
        GameSession = null;
        TeamMember = null;
        Runner = null;
        WeaponStateMap.Clear();
        OnHardpointFired.ClearListeners();
    }

    /// <summary>
    /// Entries already in the map keep their state. New ones start with launchDelay as the
    /// cooldown, ammo unloaded (-1) and a random spread value.
    /// </summary>
    public void Init(GameSessionModel gameSession, ITeamMember team, WeaponHardpointItem[] hardpoints, RoadRunner source)
    {
        this.GameSession = gameSession;
        this.Hardpoints = hardpoints;
        this.Runner = source;
        this.TeamMember = team;

        if (Hardpoints != null)
        {
            foreach (var hardPoint in Hardpoints)
            {
                if (!WeaponStateMap.ContainsKey(hardPoint))
                {
                    WeaponStateMap.Add(hardPoint, new WeaponState() { NextShootTime = hardPoint.launchDelay, AmmoCount = -1, RandomNumber = Random.Range(-1f, 1f) });
                }
            }
        }
    }

    /// <summary>
    /// Aim is refreshed every tick, so TryShoot fires along the direction from the latest tick.
    /// NextShootTime keeps falling below zero while the weapon is idle.
    /// </summary>
    public void Tick(float deltaTime)
    {
        foreach (var pair in WeaponStateMap)
        {
            pair.Value.AimDirection = GetLaunchDirection(pair.Key);
            pair.Value.NextShootTime -= deltaTime;
        }
    }

    /// <summary>
    /// Cases that need GameSession, and Enemy when no opponent exists, fall through to the fixed
    /// aimAngle pattern at the bottom. Angles turn clockwise from straight up for the player team
    /// and from straight down otherwise.
    /// </summary>
    private Vector2 GetLaunchDirection(WeaponHardpointItem hardPoint)
    {
        switch (hardPoint.launchType)
        {
            case LaunchType.Fixed:
                // Fixed.
                {
                    float aimMod = hardPoint.aimAngle;
                    if (GameSession != null)
                    {
                        // A targetMultiplier of 1 adds no spread. With 1.5 and RandomNumber 0.4,
                        // it adds 0.4 × 0.5 × 90 = 18 degrees.
                        aimMod += WeaponStateMap[hardPoint].RandomNumber * (hardPoint.targetMultiplier - 1) * 90f;
                    }
                    return (Quaternion.Euler(0, 0, -aimMod) * (Team == Teams.Player ? Vector3.up : -Vector3.up));
                }

            case LaunchType.Enemy:
                // Target closest enemy.
                if (GameSession != null)
                {
                    // Compares squared distances, which keep the same ordering as real distances
                    // without a square root.
                    float maxDist = float.MaxValue;
                    VehicleModel closestEnemy = null;
                    var pos = Runner.Location;
                    foreach (var vehicle in GameSession.Vehicles)
                    {
                        if (vehicle.Team != Team)
                        {
                            var dist = (vehicle.Runner.Location - pos).sqrMagnitude;
                            if (dist < maxDist)
                            {
                                maxDist = dist;
                                closestEnemy = vehicle;
                            }
                        }
                    }
                    if (closestEnemy != null)
                    {
                        Vector2 target = closestEnemy.Runner.Location;
                        // Enemy-team targets are aimed half their template speed below their
                        // location. Any other team gets a sideways spread of up to half the road
                        // width times (targetMultiplier − 1), plus targetOffset ahead.
                        if (closestEnemy.Team == Teams.Enemy)
                        {
                            // Aim lower, so we can correct.
                            target -= Vector2.up * closestEnemy.Template.speed * 0.5f;
                        }
                        else
                        {
                            var randomMod = WeaponStateMap[hardPoint].RandomNumber;
                            target.x += randomMod * GameConstants.RoadWidth * 0.5f * (hardPoint.targetMultiplier - 1);
                            target.y += hardPoint.targetOffset;
                        }
                        // Aims from the hardpoint's mounted point (runner location plus its
                        // offsets) to the target, normalised.
                        var dir = (target - pos - new Vector2(hardPoint.positionOffset, hardPoint.distanceOffset)).normalized;
                        return new Vector2(dir.x, dir.y);
                    }
                }
                break;

            case LaunchType.Random:
                // Target random x, offset from launcher y
                if (GameSession != null)
                {
                    var randomMod = WeaponStateMap[hardPoint].RandomNumber;
                    // Relative to the launcher, not to a world point. For example, RandomNumber
                    // 0.5 and targetMultiplier 1 give x = 0.25 × RoadWidth and y = targetOffset,
                    // then normalised.
                    var dir = new Vector2(randomMod * GameConstants.RoadWidth * 0.5f * hardPoint.targetMultiplier, hardPoint.targetOffset).normalized;
                    return new Vector2(dir.x, dir.y);
                }
                break;

            case LaunchType.Input:
                // Target input x, offset from launcher y
                if (GameSession != null)
                {
                    var controller = GameSession.InputController;
                    // Uses the input controller's absolute x scaled by targetMultiplier as the
                    // horizontal part, not its offset from this launcher.
                    var dir = new Vector2(controller.Runner.Location.x * hardPoint.targetMultiplier, hardPoint.targetOffset).normalized;
                    return new Vector2(dir.x, dir.y);
                }
                break;
            case LaunchType.Wave:
                // Wave effect for aiming the weapon.
                if (GameSession != null)
                {
                    // Sweeps between −aimAngle and +aimAngle, one full cycle every 2π seconds of
                    // Time.time.
                    float currentSinAngle = Mathf.Sin(Time.time) * hardPoint.aimAngle;

                    return (Quaternion.Euler(0, 0, -currentSinAngle) * (Team == Teams.Player ? Vector3.up : -Vector3.up));
                }
                break;
        }

        // Fall back to uniform pattern.
        return (Quaternion.Euler(0, 0, -hardPoint.aimAngle) * (Team == Teams.Player ? Vector3.up : -Vector3.up));
    }

    #region Weapons.

    /// <summary>
    /// Level is clamped, so -1 gives the first level and a too-high level gives the last. Returns
    /// null when the index is past the array or no progression or levels exist.
    /// </summary>
    public WeaponTemplate GetWeapon(int hardPoint, int level)
    {
        if (Hardpoints == null || Hardpoints.Length <= 0 || Hardpoints.Length <= hardPoint || Hardpoints[hardPoint].weaponProgression == null || Hardpoints[hardPoint].weaponProgression.weaponLevels.Length <= 0)
        {
            return null;
        }

        var hardpointItem = Hardpoints[hardPoint];
        if (hardpointItem == null || hardpointItem.weaponProgression == null)
        {
            return null;
        }

        var levelIndex = Mathf.Clamp(level, 0, hardpointItem.weaponProgression.weaponLevels.Length - 1);
        return hardpointItem.weaponProgression.weaponLevels[levelIndex].weapon;
    }

    /// <summary>
    /// Does nothing until the cooldown is below zero. hardPoint must already be in WeaponStateMap,
    /// or the indexer throws KeyNotFoundException. position and distance are the launcher's x and
    /// y.
    /// </summary>
    public virtual void TryShoot(GameSessionModel gameSession, WeaponHardpointItem hardPoint, WeaponTemplate weapon, Buffable buffs, float distance, float position)
    {
        if (weapon == null)
        {
            return;
        }

        //get weapon instance data.
        var weaponState = WeaponStateMap[hardPoint];

        if (weaponState.NextShootTime < 0)
        {
            // The first volley loads the magazine from the template.
            if (weaponState.AmmoCount == -1)
            {
                weaponState.AmmoCount = weapon.ammoCount;
            }

            //calculate bullet count.
            int numShots = (int)(weapon.numShots * (buffs == null ? 1 : buffs.ShotCountModifier)) + (buffs == null ? 0 : buffs.ExtraShots);
            // For example, numShots 3 with ShotCountModifier 1.5 gives (int)4.5 = 4, and
            // ExtraShots 1 makes 5. rateOfFire 4 with FireRateModifier 1.25 gives 5 per second, so
            // the cooldown is 0.2 s.
            float rof = weapon.rateOfFire * (buffs == null ? 1 : buffs.FireRateModifier);

            //center the shots.
            Vector2 aimDirection = weaponState.AimDirection;
            // The aim direction turned 90 degrees clockwise, so shots sit side by side across the
            // aim line.
            Vector2 addition = new Vector2(aimDirection.y, -aimDirection.x);
            // Starts half the total spread back along that perpendicular. For example, 3 shots at
            // spacing 10 start 10 units back and land at −10, 0 and +10.
            var shotPosition = new Vector2(position + hardPoint.positionOffset, distance + hardPoint.distanceOffset) - addition * ((numShots - 1) * weapon.shotSpacing * .5f);

            for (int shotIter = 0; shotIter < numShots; shotIter++)
            {
                //projectiles don't exist without gameSession.
                if (weapon.type == WeaponType.Projectile)
                {
                    gameSession.CreateProjectileModel(this, weapon, buffs, shotPosition.x, shotPosition.y, weaponState.AimDirection, weaponState.RandomNumber, hardPoint.targetType);
                }
                else if (weapon.type == WeaponType.Laser)
                {
                    // tempLaserBeamShot is static and shared by every WeaponSystem, so each laser
                    // shot overwrites it. Listeners get valid data only during Fire, with a new
                    // InstanceId each time.
                    tempLaserBeamShot.InstanceId++;
                    tempLaserBeamShot.WeaponHardPoint = hardPoint;
                    tempLaserBeamShot.WeaponTemplate = weapon;
                    tempLaserBeamShot.WeaponBuffs = buffs;
                    tempLaserBeamShot.LaunchPosition = new Vector2(shotPosition.x, shotPosition.y);
                    tempLaserBeamShot.LaunchVector = weaponState.AimDirection;
                    OnLaserBeamFired.Fire(tempLaserBeamShot);
                }

                //move to next position.
                shotPosition += weapon.shotSpacing * addition;
            }
            if (Team == Teams.Player)
            {
                gameSession.Player.Stats.Add(StatType.ShotsFired, numShots);
            }

            //handle burst
            if (weapon.ammoCount > 0 && weaponState.AmmoCount > 0)
            {
                // Only weapons with ammoCount above zero use a magazine; others fire without
                // limit.
                --weaponState.AmmoCount;
            }

            //handle reload:
            if (weapon.ammoCount > 0 && weaponState.AmmoCount == 0)
            {
                // For example, ammoCount 3 fires three volleys 1/rof apart, then the third sets
                // reloadTime and refills.
                weaponState.NextShootTime = weapon.reloadTime;
                weaponState.AmmoCount = weapon.ammoCount;
            }
            else
            {
                weaponState.NextShootTime = 1.0f / rof;
            }

            weaponState.RandomNumber = Random.Range(-1f, 1f);
            // Raised last, so listeners read the new NextShootTime as this volley's cooldown.
            OnHardpointFired.Fire(hardPoint);
        }
    }

    #endregion
}
