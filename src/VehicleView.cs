/*
 * Builds and drives the on-screen body of one vehicle model, taken from a GameObjectPool. MakeView
 * loads the template's prefab or an event override, parents it, calls Init, and then attaches
 * weapon and armor views. Init subscribes to the model's buff, health, shield, active and
 * game-state events, and it sets up the health bar, score label, shield and destruction-level
 * objects. Each frame Tick copies the runner's position into the transform, tilts the vehicle with
 * lateral speed, rescales the damage collider and ticks the weapons. OnPoolSleep releases pooled
 * children and unsubscribes before clearing Model, so the instance can be given a new model.
 */
using DG.Tweening;
using com.torvinex.utils;
using com.torvinex.pangolin.config;
using shared.unity.service.remoteconfig;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleView : MonoBehaviour, ITickable, IPoolableGameObject
{
	[SerializeField] private bool IsBoss;
	[SerializeField] private bool FlashOnHit;
	[SerializeField]
	private Color FlashColor = Color.red;
    [SerializeField]
    private bool ShowLateralMovement = true;
	[SerializeField]
	private BoxCollider2D DamageCollider;
	[SerializeField]
	public SpriteRenderer LeagueDecal;
    public Transform WeaponMountSprite;
    public VehicleModel Model { get; private set; }
	public GameObjectPool Pool { get; private set; }
	public PooledGameObject PooledObject { get; private set; }
	public SpriteRenderer Sprite { get; private set; }
	public ArmorView ArmorView { get; private set; }

	private ProgressBar HealthProgress;

	private WorldTrackingUI HealthBarWorldTracker;

	private UnityEngine.UI.Text ScoreText;
	private WorldTrackingUI ScoreWorldTracker;

	/// <summary>
	/// TargetLateralAngle is the current smoothed tilt in degrees, and LateralAngleBlend is the
	/// velocity that SmoothDamp carries from one frame to the next.
	/// </summary>
	private float TargetLateralAngle;
	private float LateralAngleBlend; // for smooth damp

	/// <summary>
	/// The unscaled collider size set by MakeView; Tick multiplies this value rather than the live
	/// size, so buff scaling never compounds.
	/// </summary>
	private Vector2 ColliderScale;

	private float ScoreFontSize;

	private PooledGameObject ShieldInstance;

	/// <summary>
	/// Captures the serialized ShowLateralMovement on the first Init, so a reused instance gets it
	/// back after OnStateChanged has switched it off.
	/// </summary>
	private bool? defaultShowLateralMovement;

	/// <summary>
	/// Holds one pooled effect per buff template; entries are released and cleared on death and on
	/// pool sleep.
	/// </summary>
	private Dictionary<BuffTemplate, PooledGameObject> BuffEffectsCache = new Dictionary<BuffTemplate, PooledGameObject>();

	private List<WeaponView> Weapons = new List<WeaponView>();

    public List<GameObject> DestructionLevels = new List<GameObject>();

	/// <summary>
	/// Becomes false once the model's InstanceId no longer matches the id captured in Init.
	/// </summary>
	public bool ModelValid
	{
		get { return Model != null && Model.InstanceId == modelInstanceId; }
	}

	private uint modelInstanceId;

	/// <summary>
	/// Each delegate is created on the first Init and then reused, so every pool cycle passes the
	/// same instances to AddListener in Init and to RemoveListener in OnPoolSleep.
	/// </summary>
	private Action<BuffTemplate> buffActivated;
	private Action<BuffTemplate> buffDeactivated;
	private Action<float, float> onHealthChanged;
	private Action<DamageSource> onDeath;
	private Action onShieldActivated;
	private Action onShieldDepleted;
	private Action<bool> onActiveChanged;
	private Action<GameSessionModel.GameState> onStateChanged;
	

	/// <summary>
	/// Returns null when the prefab fails to load. If the template has eventPrefabOverride set, the
	/// active event's prefab path replaces template.prefab.
	/// </summary>
	public static VehicleView MakeView(VehicleModel model, GameObject parent, GameObjectPool pool)
	{
		var prefabPath = model.Template.prefab;
		bool isEventVehicle = model.Template.eventPrefabOverride != EventPrefabOverrideType.None;
		if(isEventVehicle)
		{
			prefabPath = App.Instance.Profile.Events.GetEventPrefabPath(model.Template.eventPrefabOverride);
		}
		var prefab = ResourceCache.Load<VehicleView>(prefabPath);
		// A missing prefab is logged and no view is made.
		if(prefab == null)
		{
			Debug.LogError("FAILED to load " + model.Template.prefab);
			return null;
		}
		var instance = pool.TryGet(prefab.gameObject);

		// make sure we set the parent before init'ing so all the inherited value calculations work
		instance.transform.SetParent(parent.transform, false);

		var view = instance.gameObject.GetComponent<VehicleView>();
		view.Init(model, pool);

		// This runs after Init because Init assigns the league sprite to LeagueDecal; running it
		// later lets the event decal replace that sprite.
		if (isEventVehicle)
		{
			OverrideEventVehicleLook(instance);
		}

        // The size is read from the prefab asset, so a reused instance whose collider Tick has
        // resized still starts from the original size.
        view.ColliderScale = prefab.DamageCollider.size;

        if (view.WeaponMountSprite != null && model.Template.weaponSystem != null)
        {
            // Mount values are divided by 100; for example, a MountPosition of 50 and a
            // MountDistance of 120 put the sprite at (0.5, 1.2).
            view.WeaponMountSprite.localPosition = new Vector3(model.Template.weaponSystem.MountPosition, model.Template.weaponSystem.MountDistance) / 100.0f;
        }

        if (model.Template.weaponSystem != null)
		{
			for (int i = 0; i < model.Template.weaponSystem.weaponHardpoints.Length; ++i)
			{
				// Non-player vehicles and transformations show every hardpoint, while a player
				// vehicle shows a hardpoint only when its upgrade is unlocked.
				var show = !model.IsPlayer || model.IsTransformation || model.IsUpgradeUnlocked(model.Template.weaponSystem.weaponHardpoints[i].upgradeRef);
				if(show)
				{
					// The weapon is chosen by hardpoint index and by that upgrade's level; a null
					// template or a null view leaves the hardpoint empty.
					int originalLevel = model.GetUpgradeLevel(model.Template.weaponSystem.weaponHardpoints[i].upgradeRef);
                    var weapontemplate = model.Weapons.GetWeapon(i, originalLevel);
					if (weapontemplate != null)
                    {
						var weapon = WeaponView.MakeView(model.Weapons, model.Template.weaponSystem.weaponHardpoints[i], weapontemplate, instance.gameObject, pool);
						if (weapon != null)
							view.Weapons.Add(weapon);
					}
				}
			}
		}

		if (!string.IsNullOrEmpty(model.Template.armorPrefab))
		{
			view.ArmorView = ArmorView.MakeView(model, view.gameObject, pool);
		}

		return view;
	}

	/// <summary>
	/// An event with an empty DecalSprite hides the decal; otherwise the sprite is loaded and
	/// shown, and it is tinted only when a hex tint is given.
	/// </summary>
	private static void OverrideEventVehicleLook(PooledGameObject vehicleInstance)
	{
		var activeEvent = GameConfigHandler.Instance.Data.GetEventDatabaseById(App.Instance.Profile.Events.ActiveEvent.ActiveEvent);
		var newView = vehicleInstance.gameObject.GetComponent<VehicleView>();
		if (newView.LeagueDecal != null)
		{
			if (!string.IsNullOrEmpty(activeEvent.DecalSprite))
			{
				newView.LeagueDecal.sprite = ResourceCache.Load<Sprite>(activeEvent.DecalSprite);
				newView.LeagueDecal.gameObject.SetActive(true);
				if (!string.IsNullOrEmpty(activeEvent.DecalTint))
				{
					newView.LeagueDecal.color = UnityStringUtils.GetColorFromHexString(activeEvent.DecalTint);
				}
			}
			else
			{
				newView.LeagueDecal.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets a uniform scale from the template's worldSize and the sprite's bounds height, then
	/// wires the model's events, trackers, shield, colours, loop sound and league decal.
	/// </summary>
	public virtual void Init(VehicleModel model, GameObjectPool pool)
	{
		Model = model;
		modelInstanceId = model.InstanceId;
		Pool = pool;

		// On the first Init the serialized value is stored; on later Inits of a reused instance it
		// is restored.
		if (defaultShowLateralMovement == null)
			defaultShowLateralMovement = ShowLateralMovement;
		else
			ShowLateralMovement = defaultShowLateralMovement.Value;

		Sprite = GetComponent<SpriteRenderer>();
		var worldScale = ViewManager.CalculateWorldScale(Model.Template.worldSize, Sprite.sprite.bounds.size.y);
		transform.localScale = new Vector3(worldScale, worldScale, 1);

		// setup event handlers
		Model.Buffs.OnBuffActivatedEvent.AddListener(buffActivated ?? (buffActivated = BuffActivated));
		Model.Buffs.OnBuffDeactivatedEvent.AddListener(buffDeactivated ?? (buffDeactivated = BuffDeactivated));
		Model.Health.OnHealthChanged.AddListener(onHealthChanged ?? (onHealthChanged = OnHealthChanged));
		Model.Health.OnDeath.AddListener(onDeath ?? (onDeath = OnDeath));
		Model.Health.OnShieldActivated.AddListener(onShieldActivated ?? (onShieldActivated = OnShieldActivated));
		Model.Health.OnShieldDepleted.AddListener(onShieldDepleted ?? (onShieldDepleted = OnShieldDepleted));
		Model.OnActiveChanged.AddListener(onActiveChanged ?? (onActiveChanged = OnActiveChanged));
		Model.GameSession.OnStateChanged.AddListener(onStateChanged ?? (onStateChanged = OnStateChanged));

		// Trackers that survived a previous use are reused, while destruction objects are rebuilt
		// on every Init.
		InitTrackers();
		InitDestruction();

		// The shield is placed half of worldSize above the vehicle and starts hidden;
		// OnShieldActivated and OnShieldDepleted toggle it.
		if (!string.IsNullOrEmpty(Model.Template.shieldPrefab))
		{
			var prefab = ResourceCache.Load<GameObject>(Model.Template.shieldPrefab);
			if (prefab != null)
			{
				ShieldInstance = Pool.TryGet(prefab, this.transform);
				ShieldInstance.transform.position = transform.position + new Vector3(0, Model.Template.worldSize * 0.5f, 0);
				ShieldInstance.transform.localScale = prefab.transform.localScale;
				ShieldInstance.gameObject.SetActive(false);
			}
		}

		VehicleSpriteUtil.SetupColours(Sprite, Model.Template, Model.Definition.CurrentSkin, Model.Definition.CurrentLivery);
		// Visibility starts from the model's active flag, and OnActiveChanged keeps it in step
		// afterwards.
		gameObject.SetActive(Model.IsActive);

		if (!string.IsNullOrEmpty(Model.Template.SFXLoop))
		{
			App.Instance.Sound.Play(Model.Template.SFXLoop);
		}

		if (LeagueDecal != null)
		{
			var leagueConfig = GameConfigHandler.Instance.GetLeagueRoom(App.Instance.Profile.LeagueTier);
			LeagueDecal.sprite = ResourceCache.Load<Sprite>(leagueConfig.GangIcon);
		}
	}

	/// <summary>
	/// For the player only, StageComplete turns off lateral tilt so that Tick stops overwriting the
	/// rotation. The vehicle then turns to -50 degrees over 1.15 s after a 0.4 s delay.
	/// </summary>
	void OnStateChanged(GameSessionModel.GameState state)
	{
        if (Model.IsPlayer)
        {
            if (state == GameSessionModel.GameState.StageComplete)
            {
                ShowLateralMovement = false;
                this.transform.DORotate(new Vector3(0, 0, -50), 1.15f).SetDelay(0.4f).SetEase(Ease.InOutQuad);
            }
        }
	}

    void OnActiveChanged(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>
    /// Destroys the objects from any previous use, then instantiates one inactive child per
    /// configured level in config order. This keeps DestructionLevels[i] paired with
    /// destructionLevels[i] in OnHealthChanged.
    /// </summary>
    private void InitDestruction()
    {
        if (DestructionLevels.Count > 0)
        {
            for (int i = 0; i < DestructionLevels.Count; ++i)
            {
                GameObject.DestroyObject(DestructionLevels[i]);
            }
            DestructionLevels.Clear();
        }

        var destructionSettings = Model.Template.destruction;
        if(destructionSettings != null)
        {
            foreach(var item in destructionSettings.destructionLevels)
            {
                var prefab = ResourceCache.Load<GameObject>(item.prefab);
                var go = GameObject.Instantiate(prefab);
                go.transform.SetParent(transform, false);
                go.SetActive(false);
                DestructionLevels.Add(go);
            }
        }
    }

	/// <summary>
	/// Only non-player vehicles get a health bar, using the boss prefab when IsBoss is set, and it
	/// stays hidden until health falls below full. The score label is made once, then retargeted
	/// and hidden on every Init.
	/// </summary>
	void InitTrackers()
	{
		if (HealthBarWorldTracker == null && !Model.IsPlayer)
		{
			var healthBarPrefab = ResourceCache.Load<WorldTrackingUI>(IsBoss ? "UIPrefabs/HealthBarPrefabBoss" : "UIPrefabs/HealthBarPrefab");

			HealthBarWorldTracker = App.Instance.RootUI.Pool.TryGetC<WorldTrackingUI>(healthBarPrefab, App.Instance.RootUI.BottomLayer);
			HealthBarWorldTracker.transform.localScale = new Vector3(1f, 1f, 1f);
			HealthBarWorldTracker.Track(this.transform, Vector2.zero, Vector3.zero);



			HealthProgress = HealthBarWorldTracker.GetComponentInChildren<ProgressBar>();
		}

		if (HealthBarWorldTracker != null)
			HealthBarWorldTracker.gameObject.SetActive(false);

		if (Model.GameSession.ActiveVehicle != null)// For Dialog Screens
		{
			if (ScoreWorldTracker == null)
			{
				var scorePrefab = ResourceCache.Load<WorldTrackingUI>("UIPrefabs/ScorePrefab");

				ScoreWorldTracker = Pool.TryGetC<WorldTrackingUI>(scorePrefab, App.Instance.RootUI.BottomLayer);
                ScoreWorldTracker.transform.localScale = new Vector3(1f, 1f, 1f);

				ScoreText = ScoreWorldTracker.GetComponentInChildren<UnityEngine.UI.Text>();

				// The font size is stored before anything changes it, so the critical enlargement
				// in OnDeath is always computed from this base.
				ScoreFontSize = ScoreText.fontSize;
			}

            ScoreWorldTracker.Track(this.transform, Vector2.zero, Vector3.zero);
			ScoreWorldTracker.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The score is pointsValue times the active vehicle's ScoreModifier, truncated to long; for
	/// example, 150 points with a 1.5 modifier shows "+225". A critical hit changes the text colour
	/// and sets the font to 1.35 times the stored size. Buff effects are released because the
	/// vehicle is dead.
	/// </summary>
	void OnDeath(DamageSource damageSource)
	{
		var score = (long)(Model.Template.pointsValue * Model.GameSession.ActiveVehicle.Buffs.ScoreModifier);

		// show some knee-jerk UI feedback for archiving points
		if (ScoreText != null && score > 0)
		{
			ScoreWorldTracker.gameObject.SetActive(true);

			var crit = Model.GameSession.ActiveVehicle.Buffs.Critical;

			ScoreText.color = crit ? new Color32(0x4C, 0xCA, 0xFF, 0xFF) : new Color32(0xFF, 0xFF, 0xFF, 0xFF);
			ScoreText.fontSize = crit ? Mathf.RoundToInt(ScoreFontSize * 1.35f) : Mathf.RoundToInt(ScoreFontSize);
			ScoreText.text = string.Format("+{0}", ScoreTracker.GetCommaShortenedScore(score));
			ScoreWorldTracker.LoseTracking();
		}

		foreach (var kvp in BuffEffectsCache)
		{
			if (kvp.Value != null)
				kvp.Value.Release();
		}
		BuffEffectsCache.Clear();
	}

	/// <summary>
	/// A positive change flashes the sprite: it is set to white, and the tween runs from FlashColor
	/// back to white over 0.15 s.
	/// </summary>
	void OnHealthChanged(float newHealth, float change)
	{
		if (change > 0f && FlashOnHit)
		{
			Sprite.color = Color.white;
			Sprite.DOColor(FlashColor, 0.15f).SetEase(Ease.InOutQuad).From();
		}

		// The bar appears on the first health value below 1 and is refreshed on each later change.
		if (Model.Health.HealthPercentage < 1f && HealthBarWorldTracker != null)
		{
			HealthBarWorldTracker.gameObject.SetActive(true);
			HealthBarWorldTracker.UpdateTracking();
			HealthProgress.Value = Model.Health.HealthPercentage;
		}

        if(Model.Template.destruction != null)
        {
            for(int i = 0; i < Model.Template.destruction.destructionLevels.Length; ++i)
            {
                var healthPercentage = Model.Health.HealthPercentage;
                var destructionLevelConfig = Model.Template.destruction.destructionLevels[i];
                // A level is shown when health lies in (min, max]. With levels (0.5, 1] and (0,
                // 0.5], a health of 0.5 shows only the second level.
                DestructionLevels[i].SetActive(healthPercentage > destructionLevelConfig.minHealthThreshold && healthPercentage <= destructionLevelConfig.maxHealthThreshold);
            }
        }
	}

	/// <summary>
	/// A buff that is not single-use gets at most one effect while it is cached. A single-use buff
	/// spawns a new effect each time it activates and replaces the cached entry.
	/// </summary>
	void BuffActivated(BuffTemplate buff)
	{
		if(buff.lifeTimeType != BuffLifetimeType.SingleUse && BuffEffectsCache.ContainsKey(buff))
		{
			// already exists
			return;
		}
		if (!string.IsNullOrEmpty(buff.effect))
		{
			var prefab = ResourceCache.Load<GameObject>(buff.effect);
			if (prefab == null)
				return;

			var particleEffectInstance = Pool.TryGet(prefab, this.transform);
			if (particleEffectInstance == null)
				return;

			particleEffectInstance.transform.localScale = prefab.transform.localScale;

            // These four named effect prefabs sit at the vehicle's origin. Any other effect is
            // raised by worldSize * 0.005 in local units, so a worldSize of 200 gives 1.0.
            if (prefab.name == "Damage_01" || prefab.name == "Damage_Drone" || prefab.name == "XPBooster" || prefab.name == "Boost_01")
            {
                particleEffectInstance.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                particleEffectInstance.transform.localPosition = new Vector3(0, (Model.Template.worldSize) * 0.005f, 0);
            }

			BuffEffectsCache[buff] = particleEffectInstance;
		}
	}

	/// <summary>
	/// The effect stays while the model reports more than one stack of the buff; otherwise it is
	/// released to the pool and its cache entry is removed.
	/// </summary>
	void BuffDeactivated(BuffTemplate buff)
	{
		if(!BuffEffectsCache.ContainsKey(buff))
		{
			return;
		}

		if(Model.Buffs.GetStackCount(buff) > 1)
		{
			return;
		}

		var particleEffectInstance = BuffEffectsCache[buff];
		particleEffectInstance.Release();

		BuffEffectsCache.Remove(buff);
	}

	/// <summary>
	/// Returns early when the view or its model has no runner. Otherwise the runner's Position
	/// becomes x and its Distance becomes y.
	/// </summary>
	public void Tick(float deltaTime)
	{
		if(this == null || transform == null || Model == null || Model.Runner == null)
			return;
		// apply world position
		transform.position = new Vector3(Model.Runner.Position, Model.Runner.Distance);

        // apply angle based on lateral speed
        if (ShowLateralMovement)
        {
            // Lateral speed is divided by 15, clamped to [-1, 1] and multiplied by 5 degrees, with
            // 0.05 s of smoothing; a speed of 7.5 targets 2.5 degrees.
            TargetLateralAngle = Mathf.SmoothDamp(TargetLateralAngle, Mathf.Clamp(Model.Runner.LateralSpeed / 15f, -1f, 1f) * 5f, ref LateralAngleBlend, 0.05f);
            transform.rotation = Quaternion.Euler(0f, 0f, TargetLateralAngle);
        }

		if (DamageCollider != null && Model.Buffs != null)
		{
			DamageCollider.size = ColliderScale * Model.Buffs.CollisionScaleModifier;
		}

		if (Weapons != null)
		{
			for (int i = 0; i < Weapons.Count; ++i)
			{
				if (Weapons[i] == null)
					continue;
				Weapons[i].Tick(deltaTime);
			}
		}
	}

	/// <summary>
	/// Spawns the explosion prefab from the pool at the vehicle's current position and plays its
	/// sound. It does nothing without a prefab path and logs an error if loading fails.
	/// </summary>
	public void Explode()
	{
		if (string.IsNullOrEmpty(Model.Template.explosionPrefab))
			return;

		var prefab = ResourceCache.Load<GameObject>(Model.Template.explosionPrefab);
		if (prefab == null)
		{
			Debug.LogError("FAILED to load explosion " + Model.Template.explosionPrefab);
			return;
		}

		var explosionInstance = Pool.TryGet(prefab);
		explosionInstance.transform.position = transform.position;

		if (!string.IsNullOrEmpty(Model.Template.explosionSfx))
		{
			App.Instance.Sound.Play(Model.Template.explosionSfx);
		}
	}

	public void OnPoolAwake()
	{
		if (PooledObject == null)
			PooledObject = GetComponent<PooledGameObject>();
	}

	/// <summary>
	/// Reads Model for the loop sound and for unsubscribing, so it runs before Model is cleared.
	/// The health bar is released here, while the score tracker is kept for the next Init.
	/// </summary>
	public void OnPoolSleep()
	{
		foreach (var weapon in Weapons)
		{
			weapon.PooledObject.Release();
		}
		Weapons.Clear();

		if (ShieldInstance != null)
		{
			ShieldInstance.Release();
			ShieldInstance = null;
		}

		foreach (var kvp in BuffEffectsCache)
		{
			if (kvp.Value != null)
				kvp.Value.Release();
		}
		BuffEffectsCache.Clear();

		ReleaseHealthTracker();

		if (!string.IsNullOrEmpty(Model.Template.SFXLoop))
		{
			App.Instance.Sound.Stop(Model.Template.SFXLoop);
		}

		Model.Buffs.OnBuffActivatedEvent.RemoveListener(buffActivated);
		Model.Buffs.OnBuffDeactivatedEvent.RemoveListener(buffDeactivated);
		Model.Health.OnHealthChanged.RemoveListener(onHealthChanged);
		Model.Health.OnDeath.RemoveListener(onDeath);
		Model.Health.OnShieldActivated.RemoveListener(onShieldActivated);
		Model.Health.OnShieldDepleted.RemoveListener(onShieldDepleted);
		Model.GameSession.OnStateChanged.RemoveListener(onStateChanged);
		Model.OnActiveChanged.RemoveListener(onActiveChanged);


		Model = null;
	}


	/// <summary>
	/// Both trackers are parented under the UI layer rather than under this object, so they are
	/// released here.
	/// </summary>
	void OnDestroy()
	{
		ReleaseHealthTracker();
		ReleaseScoreTracker();
	}

	void ReleaseScoreTracker()
	{
		if (ScoreWorldTracker)
		{
			ScoreWorldTracker.Release();
			ScoreWorldTracker = null;
		}
	}

	void ReleaseHealthTracker()
	{
		if (HealthBarWorldTracker != null)
		{
			HealthBarWorldTracker.Release();
			HealthBarWorldTracker = null;
		}
	}



	private void OnShieldDepleted()
	{
		if (ShieldInstance != null)
		{
			ShieldInstance.gameObject.SetActive(false);
		}
	}

	private void OnShieldActivated()
	{
		if (ShieldInstance != null)
		{
			ShieldInstance.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Exposes this component's own GameObject through the pool interface.
	/// </summary>
	GameObject IPoolableGameObject.gameObject
	{
		get { return gameObject; }
	}
}
