/*
 * Presents a DroneModel in the scene. MakeView loads the template's prefab, instantiates it under
 * the parent and attaches and initialises a DroneView. It then builds one WeaponView for each
 * hardpoint whose weapon resolves at the drone's upgrade level. Each Tick advances those weapons,
 * places the object at the runner's Position and Distance, and copies charge progress into a UI
 * tracker. Destroy spawns a pooled explosion at the current position before removing the object.
 */
using System.Collections.Generic;
using com.torvinex.unityui;
using com.torvinex.utils;
using UnityEngine;

public class DroneView : MonoBehaviour, ITickable
{
    private SAUIWorldTracker DroneChargeTracker;
    private ProgressBar DroneChargeProgress;
    private List<WeaponView> Weapons = new List<WeaponView>();

    public DroneModel Model { get; private set; }
    public GameObjectPool Pool { get; private set; }

    public SpriteRenderer Sprite { get; private set; }

    public static DroneView MakeView(DroneModel model, GameObject parent, GameObjectPool pool)
    {
        var assets = ResourceCache.Load<GameObject>(model.Template.prefab);
        if (assets == null)
        {
            Debug.LogError("FAILED to load " + model.Template.prefab);
            // Returns null when the prefab fails to load, so callers get no view for this drone.
            return null;
        }
        var go = Instantiate(assets);
        go.transform.SetParent(parent.transform, false);

        DroneView view = go.AddMissingComponent<DroneView>();
        view.Init(model, pool);

        // weapons
        for (int i = 0; i < model.Template.weaponHardpoints.Length; i++)
        {
            var level = model.GetUpgradeLevel(model.Template.weaponHardpoints[i].upgradeRef);
            var template = model.Weapons.GetWeapon(i, level);
            // Hardpoints with no weapon at the current level, or whose view fails to build, are
            // skipped, so Weapons can be shorter than the hardpoint list.
            if (template != null)
            {
                var weapon = WeaponView.MakeView(model.Weapons, model.Template.weaponHardpoints[i], template, go, pool);
                if (weapon != null)
                {
                    view.Weapons.Add(weapon);
                }
            }
        }

        return view;
    }

    public void Init(DroneModel model, GameObjectPool pool)
    {
        Model = model;
        Pool = pool;

        Sprite = GetComponent<SpriteRenderer>();
		// Without a template or a sprite, Init stops here, and no tracker, scaling, tint or
		// active-state listener is set up.
		if (Model.Template == null)
		{
			return;
		}

        if (Sprite == null || Sprite.sprite == null)
        {
            return;
        }

        InitTrackers();

        //drone size
        var size = ViewManager.CalculateWorldScale(Model.Template.worldSize, Sprite.sprite.bounds.size.y);
        // Odd slots mirror the sprite horizontally. Example: slot 1 with size 0.5 gives a scale of
        // (-0.5, 0.5, 1).
        transform.localScale = new Vector3(size * (Model.DroneSlot % 2 == 0 ? 1f : -1f), size, 1);

        //drone colour
        PlayerGarage garage = Model.GameSession.Player.Garage;
        int level = garage.GetUpgradeLevel(Model.Definition, Model.Template.upgradeOptions[0].upgradeType);

        // The tint steps every 10 levels of the first upgrade option, capped at the last colour
        // set. Example: level 25 gives index 2, which is clamped to 1 when only two sets exist.
        int colourIndex = Mathf.Clamp(level / 10, 0, Model.Template.colors.Length - 1);
        VehicleSpriteUtil.SetupColours(Sprite, Model.Template.colors[colourIndex]);

        Model.OnActiveChanged.AddListener(OnActiveChanged);
    }

    private void InitTrackers()
    {
        if (Model.Template.droneChargeSystem == null)
        {
            return;
        }

        //create drone charge tracker
        if (DroneChargeTracker == null)
        {
            SAUIWorldTracker asset = ResourceCache.Load<SAUIWorldTracker>("UIPrefabs/DroneChargeTracker");
            DroneChargeTracker = App.Instance.RootUI.AddPrefabToUnderlay(asset);
            DroneChargeTracker.Track(transform, Vector2.zero, Vector3.zero);
            DroneChargeProgress = DroneChargeTracker.GetComponentInChildren<ProgressBar>();
        }

        //enable / disable tracker
        if (DroneChargeTracker != null)
        {
            DroneChargeTracker.gameObject.SetActive(Model.Template.droneChargeSystem != null);
        }
    }

    private void OnActiveChanged(bool active)
    {
        gameObject.SetActive(active);
        if (DroneChargeTracker != null)
        {
            DroneChargeTracker.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// The tracker lives outside this object, so it is hidden here rather than destroyed.
    /// </summary>
    protected void OnDestroy()
    {
        Model.OnActiveChanged.RemoveListener(OnActiveChanged);
        if (DroneChargeTracker != null)
        {
            DroneChargeTracker.gameObject.SetActive(false);
        }
    }

    public void Tick(float deltaTime)
    {
        for (int i = 0; i < Weapons.Count; i++)
        {
            var currentWeapon = Weapons[i];
            currentWeapon.Tick(deltaTime);
        }

        // The runner's Position drives x and its Distance drives y.
        this.transform.position = new Vector3(Model.Runner.Position, Model.Runner.Distance, 0);
		UpdateTrackers();
    }

    private void UpdateTrackers()
    {
        //update trackers
        if (Model.Template.droneChargeSystem == null)
        {
            return;
        }

        if (DroneChargeProgress != null)
        {
            DroneChargeProgress.Value = Model.Charger.Progress;
        }
    }

    public void Destroy()
    {
        Explode();
        Destroy(gameObject);
    }

    private void Explode()
    {
        var explosionAsset = ResourceCache.Load<GameObject>(Model.Template.explosionPrefab);
        if (explosionAsset)
        {
            PooledGameObject explosion = Pool.TryGet(explosionAsset);
            if (explosion)
            {
                explosion.transform.position = transform.position;
            }
        }
    }
}
