/*
 * Models one drone owned by a vehicle and reused through a pool. Init binds it to a session and an
 * owner, and registers it in the owner's slot. It takes its lifetime from the template and adds
 * the runner to Components, plus the weapon and charge systems when the template defines them.
 * PoolReset undoes all of this. The template is looked up from config using Definition.Template,
 * so Definition must be set before Init.
 */
using com.torvinex.pangolin;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using TorviNex.Client;
using UnityEngine;

public class DroneModel : BaseModel<DroneProfileTO, DroneController>,
    ITeamMember, IRoadRunner
{
    public readonly RoadRunner runner = new RoadRunner();

    public readonly ChargeSystem Charger = new ChargeSystem();
    public readonly WeaponSystem Weapons = new WeaponSystem();

    public readonly Command<bool> OnActiveChanged = new Command<bool>();
    public readonly Command OnDestroyed = new Command();

    public GameSessionModel GameSession { get; private set; }
    public RoadRunner Runner { get { return runner; } }

    DroneTemplate _droneTemplate;
    bool _IsActive = true;

    public bool IsActive
    {
        get { return _IsActive; }
        set
        {
            // Listeners hear only real transitions; assigning the current value again fires
            // nothing.
            if (_IsActive != value)
            {
                _IsActive = value;
                OnActiveChanged.Fire(value);
            }
        }
    }

    /// <summary>
    /// Team is read through the owning vehicle, so it only works between Init and PoolReset.
    /// </summary>
    public Teams Team { get { return OwnerTeam.Team; } }

    public VehicleModel Owner { get; private set; }
    public RoadRunner OwnerRunner { get; private set; }
    public ITeamMember OwnerTeam { get; private set; }

    public float WantedOffset { get; private set; }

    public int DroneSlot { get; private set; }

    /// <summary>
    /// Time remaining till drone fly away!
    /// </summary>
    public float Duration { get; set; }

    /// <summary>
    /// Returns the drone template for this drone slot
    /// </summary>
    public DroneTemplate Template
    {
        get
        {
            // Cached after the first lookup; PoolReset clears the cache so a reused drone picks up
            // the template of its new definition.
            if (null == _droneTemplate)
            {
                _droneTemplate = GameConfigHandler.Instance.Data.GetDroneDatabaseById(Definition.Template);
            }
            return _droneTemplate;
        }
    }

    public override void PoolReset()
    {
        base.PoolReset();

        GameSession = null;

        runner.PoolReset();
        Charger.PoolReset();
        Weapons.PoolReset();

        // Clearing listeners stops views bound to the previous use from hearing events of the next
        // one. _IsActive is then reset directly, so no change event fires.
        OnActiveChanged.ClearListeners();
        OnDestroyed.ClearListeners();

        _IsActive = true;

        if (Owner != null)
        {
            Owner.RemoveDrone(this);
            Owner = null;
        }

        OwnerRunner = null;
        OwnerTeam = null;
        DroneSlot = 0;
        Duration = 0;
        _droneTemplate = null;
    }

    public void Init(GameSessionModel gameSession, VehicleModel owner, int slot)
    {
        GameSession = gameSession;

        runner.PoolReset();

        Owner = owner;
        OwnerRunner = owner.Runner;
        OwnerTeam = owner;

        Owner.AddDrone(this, slot);

        Duration = Template.duration;

        Components.Add(runner);

        // Weapons and Charger join Components only when the template configures them; otherwise
        // they stay in their reset state.
        if (Template.weaponHardpoints != null)
        {
            Weapons.Init(GameSession, OwnerTeam, Template.weaponHardpoints, runner); // our target and weapons
            Components.Add(Weapons);
        }

        if (Template.droneChargeSystem != null)
        {
            // The charger level is the drone's own level for the template's charge upgrade type,
            // or -1 when the drone has none.
            var chargerLevel = GetUpgradeLevel(Template.droneChargeSystem.upgradeType);
            Charger.Init(GameSession, chargerLevel, Template.droneChargeSystem, Owner);
            Components.Add(Charger);
        }

        DroneSlot = slot;
    }

    /// <summary>
    /// Linear scan of Definition.Upgrades in which the first matching type wins; -1 means there is
    /// no definition or no such upgrade.
    /// </summary>
    public int GetUpgradeLevel(UpgradeType type)
    {
        if (null == Definition)
        {
            return -1;
        }

        for (int i = 0; i < Definition.Upgrades.Length; ++i)
        {
            if (Definition.Upgrades[i].upgradeType == type)
            {
                return Definition.Upgrades[i].level;
            }
        }

        return -1;

    }

    /// <summary>
    /// Finds the type among the template's upgrade options and returns its maxLevel, or 0 when
    /// there is no template or no matching option.
    /// </summary>
    public int GetUpgradeMaxLevel(UpgradeType type)
    {
        int value = 0;

        if (null == Template)
        {
            return value;
        }

        UpgradeItem upgradeItem = ArrayUtils.Find<UpgradeItem>(Template.upgradeOptions, s => s.upgradeType == type);
        if (null == upgradeItem)
        {
            return value;
        }

        if (ArrayUtils.Find<UpgradeItem>(Template.upgradeOptions, s => s.upgradeType == type) == null)
        {
            return value;
        }

        return upgradeItem.maxLevel;
    }

}
