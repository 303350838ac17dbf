/*
 * Drives a computer-controlled vehicle each frame by moving it along its runner, firing its
 * weapons and its drones' weapons inside a fixed distance window, and asking the session to
 * destroy it once its health runs out. A horizontal vehicle that has a move sequence stops
 * advancing at the sequence's activation distance and switches to a looping pattern of tweened
 * moves and obstacle spawns, each paced by its own timer. The tweens are tagged with this
 * controller as their target so that PoolReset can kill them and rewind both sequences before the
 * instance is reused.
 */
using UnityEngine;
using com.torvinex.pangolin.config;
using DG.Tweening;
using DG.Tweening.Core;

public class AIVehicleController : BaseVehicleController, IPoolableModel, IIdentifiable
{

    /// <summary>
    /// Position in the move list, wrapped with modulo so the pattern loops, so 3 moves give 0, 1,
    /// 2, 0.
    /// </summary>
    private int                     MoveSequenceIndex;
    private int                     ObstacleSequenceIndex;
    private Timer                   MoveSequenceTimer       = new Timer();
    private Timer                   ObstacleSequenceTimer   = new Timer();

    public AIVehicleController()
    {
    }

    #region BaseVehicleController Override
    public override void Init(GameSessionModel gameSession, VehicleModel vehicle)
    {
        base.Init(gameSession, vehicle);
    }
    #endregion

    #region IPoolableModel Members
    public uint InstanceId
    {
        get;
        set;
    }

    public void PoolReset()
    {
        // Stops the tweens started in Tick so they no longer write into the runner after this
        // instance is reused.
        DOTween.Kill(this);
        this.MoveSequenceIndex      = 0;
        this.MoveSequenceTimer.Reset();
        this.ObstacleSequenceIndex  = 0;
        this.ObstacleSequenceTimer.Reset();
    }
    #endregion

    #region ITickable Members
    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);

        float speedMultiplier = 1.0f;
        if(this.Model.Template.handlingDirection == HandlingDirection.Horizontal)
        {
            // Outside 0 to 1440 the vehicle moves three times faster.
            if(this.Model.Runner.Distance > 1440.0f || this.Model.Runner.Distance < 0)
            {
                speedMultiplier = 3.0f;
            }

            // Distance counts down each frame until it reaches the activation distance, and from
            // then on the sequence drives movement instead.
            if(this.Model.Template.moveSequence == null || this.Model.Runner.Distance > this.Model.Template.moveSequence.activationDistance)
            {
                // For example, speed 100, multiplier 1, difficulty 1.5 and deltaTime 0.02 subtract
                // 3 per frame.
                this.Model.Runner.Distance -= this.FinalMoveSpeed * speedMultiplier * this.GameSession.FinalDifficultyModifier * deltaTime;
            }
            else if(this.Model.Template.moveSequence != null)
            {
                // The timer spans travel plus stay, so with travel 1 and stay 2 the next move
                // starts 3 seconds later, after this move's tween has ended.
                if(this.MoveSequenceTimer.Finished && this.Model.Template.moveSequence.moves.Length > 0)
                {
                    MoveSequenceItem sequenceItem = this.Model.Template.moveSequence.moves[MoveSequenceIndex];
                    DOTween.To(() => { return this.Model.Runner.Position; }, (p) => { this.Model.Runner.Position = p; }, 
                               sequenceItem.position, sequenceItem.travelDuration).SetTarget(this);
                    // The distance target is measured back from the activation distance by the
                    // item's distance.
                    DOTween.To(() => { return this.Model.Runner.Distance; }, (d) => { this.Model.Runner.Distance = d; }, 
                               this.Model.Template.moveSequence.activationDistance - sequenceItem.distance, sequenceItem.travelDuration).SetTarget(this);
                    this.MoveSequenceTimer.Start(sequenceItem.stayDuration + sequenceItem.travelDuration);
                    this.MoveSequenceIndex = (this.MoveSequenceIndex + 1) % this.Model.Template.moveSequence.moves.Length;
                }

                // Obstacles run on their own timer and index, apart from the moves.
                if(this.ObstacleSequenceTimer.Finished && this.Model.Template.moveSequence.obstacles.Length > 0)
                {
                    BossObstacleItem sequenceItem = this.Model.Template.moveSequence.obstacles[ObstacleSequenceIndex];
                    this.GameSession.AIVehicleSpawnStrategy.SpawnObstacle.Fire(sequenceItem.obstacleSequence);
                    this.ObstacleSequenceTimer.Start(sequenceItem.delay);
                    this.ObstacleSequenceIndex = (this.ObstacleSequenceIndex + 1) % this.Model.Template.moveSequence.obstacles.Length;
                }
            }
        }
        else if(this.Model.Template.handlingDirection == HandlingDirection.Vertical && this.Model.Template.moveSequence == null)
        {
            this.Model.Runner.Position -= this.FinalMoveSpeed * this.GameSession.FinalDifficultyModifier * deltaTime;
        }

        // Weapons fire only while distance is between 528 and 1280 inclusive.
        if(this.Model.Template.weaponSystem != null && 
            this.Model.Runner.Distance >= 528.0f && 
            this.Model.Runner.Distance <= 1280.0f)
        {
            for(int i = 0; i < this.Model.Template.weaponSystem.weaponHardpoints.Length; ++i)
            {
                // Buffs reach the shot only for hardpoints marked as affected by them.
                Buffable buffable = (this.Model.Template.weaponSystem.weaponHardpoints[i].affectedByBuffs) ? this.Buffs : null;
                // The vehicle's own weapons always use upgrade level 0, while drone weapons look
                // up a level for each hardpoint.
                this.Model.Weapons.TryShoot(this.GameSession, this.Model.Template.weaponSystem.weaponHardpoints[i], 
                                                 this.Model.Weapons.GetWeapon(i, 0), buffable, this.Model.Runner.Distance, this.Model.Runner.Position);
            }

            for(int i = 0; i < this.Model.Drones.Length; ++i)
            {
                DroneModel droneModel = this.Model.Drones[i];
                // Empty drone slots are skipped.
                if(droneModel != null)
                {
                    for(int j = 0; j < droneModel.Template.weaponHardpoints.Length; ++j)
                    {
                        int upgradeLevel                    = droneModel.GetUpgradeLevel(droneModel.Template.weaponHardpoints[j].upgradeRef);
                        Buffable buffable                   = (droneModel.Template.weaponHardpoints[j].affectedByBuffs) ? this.Buffs : null;
                        droneModel.Weapons.TryShoot(this.GameSession, droneModel.Template.weaponHardpoints[j],
                                                    droneModel.Weapons.GetWeapon(j, upgradeLevel), buffable, droneModel.Runner.Distance, droneModel.Runner.Position);
                    }
                }
            }
        }

        // Health is checked after shooting, so a vehicle still fires in the frame in which it is
        // found dead.
        if(!this.Model.Health.IsAlive)
        {
            this.GameSession.DestroyVehicleModel(this.Model);
        }
    }
    #endregion
}
