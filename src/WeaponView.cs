/*
 * Draws one weapon hardpoint and animates its response to firing. MakeView takes an instance from
 * a pool, places it under the vehicle object and calls Init. Init subscribes to the system's
 * hardpoint-fired command and, for lasers, to its laser-fired command; OnPoolSleep removes both.
 * Each shot from this hardpoint restarts a recoil, a muzzle-flash fade-out and a charge fade-in,
 * all timed to the new cooldown. Tick advances these while turning the sprite or parent to the
 * current aim. Laser shots are raycast here, and the first accepted hit goes to the struck
 * vehicle's controller.
 */
using UnityEngine;
using com.torvinex.pangolin.config;
using com.torvinex.utils;
using View;


/// <summary>
/// Sprite control for weapons.
/// </summary>
public class WeaponView : MonoBehaviour, ITickable, IPoolableGameObject
{
    /// <summary>
    /// Resource path of the impact prefab that SpawnImpact loads through ResourceCache.
    /// </summary>
    public const string BulletImpactPrefab = "Sprites/Impacts/LaserImpact";

    public SpriteRenderer[] Charges;
    public SpriteRenderer[] MuzzleFlashes;
    public GameObject Reticle;
    public SpriteRenderer LaserBeam;
    public bool AllowRotation = true;
    public float RecoilAmount = 5f;

    public WeaponSystem Weapons
    {
        get;
        private set;
    }
    public WeaponHardpointItem HardPoint
    {
        get;
        private set;
    }
    public WeaponTemplate WeaponTemplate
    {
        get;
        private set;
    }

    public GameObjectPool Pool
    {
        get;
        private set;
    }

    public PooledGameObject PooledObject
    {
        get;
        private set;
    }

    public SpriteRenderer Sprite
    {
        get;
        private set;
    }
    public GameObject Parent
    {
        get;
        private set;
    }

    /// <summary>
    /// When set, the sprite and its flash and charge children are mirrored to match the aim side.
    /// </summary>
    public bool FlipSpriteForRotation;

    /// <summary>
    /// Prefab flip state captured in Awake, used as the unmirrored reference.
    /// </summary>
    private bool StartFlip;
    private Vector3 StartPosition;

    private Vector3 recoilOrigin;
    private float recoilTimeRemaining;
    private float recoilDuration;

    private float muzzleFlashFadeDuration;
    private float muzzleFlashFadeTimeRemaining;

    private float chargesFadeDelayRemaining;
    private float chargesFadeDuration;
    private float chargesFadeTimeRemaining;

    /// <summary>
    /// Start layout of each child renderer: local position, z rotation and animation. UpdateSprites
    /// mirrors from these values, not from the current ones.
    /// </summary>
    public class PositionRotations
    {
        public SpriteAnimation[] Animations;
        public Vector3[] Positions;
        public float[] Rotations;
    }

    public PositionRotations MuzzleFlash = new PositionRotations();
    public PositionRotations Charge = new PositionRotations();

    /// <summary>
    /// Returns null when the template has no prefab. For example, a prefab scale of 1 under a
    /// parent of scale 50 becomes 1 × 100 / 50 = 2 locally.
    /// </summary>
    public static WeaponView MakeView(WeaponSystem weapons, WeaponHardpointItem hardPoint, WeaponTemplate weaponTemplate, GameObject parent, GameObjectPool pool)
    {
        WeaponView returner = null;
        if (!string.IsNullOrEmpty(weaponTemplate.prefab))
        {
            var prefab = ResourceCache.Load<GameObject>(weaponTemplate.prefab);
            var gameObj = pool.TryGet(prefab);
            gameObj.transform.SetParent(parent.transform, false);
            // Set after parenting, so the view lands at the hardpoint offsets from the parent's
            // world position.
            gameObj.transform.position = parent.transform.position + new Vector3(hardPoint.positionOffset, hardPoint.distanceOffset);
            gameObj.transform.localScale = new Vector3(prefab.transform.localScale.x * 100 / (parent.transform.localScale.x),
                prefab.transform.localScale.y * 100 / (parent.transform.localScale.y),
                prefab.transform.localScale.z * 100 / (parent.transform.localScale.z));

            returner = gameObj.gameObject.GetComponent<WeaponView>();

            returner.Parent = parent;

            returner.Init(weapons, hardPoint, weaponTemplate, pool);
        }

        return returner;
    }


    protected void Awake()
    {
        if (PooledObject == null)
        {
            PooledObject = GetComponent<PooledGameObject>();
        }

        Sprite = GetComponent<SpriteRenderer>();
        StartFlip = Sprite.flipX;
    }

    public void Init(WeaponSystem weapons, WeaponHardpointItem hardPoint, WeaponTemplate weaponTemplate, GameObjectPool pool)
    {
        Weapons = weapons;
        HardPoint = hardPoint;
        WeaponTemplate = weaponTemplate;
        Pool = pool;

        if (WeaponTemplate.Colors != null)
        {
            VehicleSpriteUtil.SetupColours(Sprite, WeaponTemplate.Colors);
        }

        // Read after MakeView placed the object, so recoil returns to the hardpoint position.
        StartPosition = transform.localPosition;
        // Removed in OnPoolSleep, so a pooled view stops reacting to its old system.
        Weapons.OnHardpointFired.AddListener(OnHardpointFired);

        InitPositionRotations(Charges, ref Charge);
        InitPositionRotations(MuzzleFlashes, ref MuzzleFlash);

        Sprite = GetComponent<SpriteRenderer>();

        if (Sprite && FlipSpriteForRotation)
        {
            // An aimAngle above zero mirrors the sprite from its prefab orientation.
            Sprite.flipX = HardPoint.aimAngle <= 0 ? StartFlip : !StartFlip;
        }

        if (WeaponTemplate.type == WeaponType.Laser)
        {
            Weapons.OnLaserBeamFired.AddListener(OnLaserBeamFired);
        }
    }

    /// <summary>
    /// Every view on one system gets every shot, so the hardpoint check keeps only this view's own.
    /// Beam length starts at targetOffset and shortens to the first accepted hit.
    /// </summary>
    private void OnLaserBeamFired(WeaponSystem.LaserBeamShot laser)
    {
        if (laser.WeaponHardPoint == HardPoint)
        {
            var laserDistance = laser.WeaponHardPoint.targetOffset;

            // Checks only colliders on DamageLayer, up to targetOffset from the launch point.
            var hits = Physics2D.RaycastAll(laser.LaunchPosition, laser.LaunchVector, laserDistance, 1 << LayerMask.NameToLayer("DamageLayer"));
            foreach (var hit in hits)
            {
                if (hit.transform != null)
                {
                    var collisionEvent = hit.collider.GetComponent<VehicleCollisionEvent>();
                    // Skips hits without a parent vehicle, and hits on the vehicle carrying this
                    // weapon.
                    if (collisionEvent == null || collisionEvent.ParentVehicle == null || collisionEvent.ParentVehicle.gameObject == Parent)
                    {
                        //something went wrong.
                        continue;
                    }

                    // Player vehicles are never hit by lasers here, whatever team fired.
                    if (collisionEvent.ParentVehicle != null && collisionEvent.ParentVehicle.Model.IsPlayer)
                    {
                        continue;
                    }


                    // Break ends the loop at the first accepted hit, so one beam damages at most
                    // one vehicle.
                    laserDistance = Vector3.Distance(hit.point, laser.LaunchPosition);

                    //actual damage done in the vehicle.
                    collisionEvent.ParentVehicle.Model.Controller.HandleCollision(laser);

                    //spawn some sparks on impact.
                    SpawnImpact(collisionEvent.ParentVehicle, hit.point);

                    break;
                }
            }


            if (LaserBeam != null)
            {
                //centre and scale beam.
                var scale = LaserBeam.transform.localScale;
                // For example, distance 400, sprite height 2 and PixelsPerUnit 100 give a y scale
                // of 2.
                scale.y = laserDistance / (LaserBeam.sprite.bounds.size.y * GameConstants.PixelsPerUnit);
                LaserBeam.transform.localScale = scale;
            }
        }
    }

    /// <summary>
    /// Hides each renderer by setting its alpha to zero and records its start layout. With no
    /// renderers nothing is recorded.
    /// </summary>
    private void InitPositionRotations(SpriteRenderer[] renderers, ref PositionRotations positionRotations)
    {
        if (renderers == null || renderers.Length == 0)
        {
            return;
        }

        positionRotations.Positions = new Vector3[renderers.Length];
        positionRotations.Rotations = new float[renderers.Length];
        positionRotations.Animations = new SpriteAnimation[renderers.Length];

        if (renderers != null && renderers.Length > 0)
        {
            for (int iter = 0; iter < renderers.Length; iter++)
            {
                var color = renderers[iter].color;
                color.a = 0;
                renderers[iter].color = color;

                positionRotations.Animations[iter] = renderers[iter].GetComponentInChildren<SpriteAnimation>();
                positionRotations.Positions[iter] = renderers[iter].transform.localPosition;
                positionRotations.Rotations[iter] = renderers[iter].transform.localRotation.eulerAngles.z;
            }
        }
    }

    private void OnHardpointFired(WeaponHardpointItem hardPoint)
    {
        if (hardPoint != HardPoint)
        {
            return;
        }

        App.Instance.Sound.Play(WeaponTemplate.SFXEvent);

        // TryShoot has already set NextShootTime, so fireTime is the full cooldown or reload of
        // the volley just fired.
        var fireTime = Weapons.WeaponStateMap[hardPoint].NextShootTime;

        //reset positions.
        transform.localPosition = StartPosition;

        if (RecoilAmount > 0)
        {
            // Kicks back along the view's own up axis in world space, then Tick eases it back over
            // fireTime.
            transform.position = transform.position - transform.up * RecoilAmount;

            recoilOrigin = transform.localPosition;
            recoilTimeRemaining = fireTime;
            recoilDuration = fireTime;
        }


        var isLaser = WeaponTemplate.type == WeaponType.Laser;
        if (MuzzleFlashes != null && MuzzleFlashes.Length > 0)
        {
            // For lasers the fade timer is not restarted, so flash alpha is left unchanged.
            if (!isLaser)
            {
                muzzleFlashFadeTimeRemaining = fireTime;
                muzzleFlashFadeDuration = muzzleFlashFadeTimeRemaining;
            }

            for (int iter = 0; iter < MuzzleFlash.Animations.Length; iter++)
            {
                SpriteAnimation anim = MuzzleFlash.Animations[iter];

                if (anim != null)
                {
                    if (!anim.LoopsInfinitely)
                    {
                        // Non-looping animations are sped up so every frame plays once per
                        // cooldown. For example, 8 frames over 0.5 s gives 16 FPS.
                        anim.SetFPS(anim.GetFrameCount() / fireTime);
                    }

                    anim.Reset();
                }
            }
        }

        if (Charges != null && Charges.Length > 0)
        {
            // Charges wait for the first 85% of the cooldown and fade in over the last 15%.
            // For example, a 1 s cooldown gives a 0.85 s delay and a 0.15 s fade.
            chargesFadeDuration = fireTime * 0.15f; //i.e how long the charges fade in for.
            chargesFadeTimeRemaining = chargesFadeDuration;
            chargesFadeDelayRemaining = fireTime - chargesFadeDuration;

            for (int iter = 0; iter < Charge.Animations.Length; iter++)
            {
                SpriteAnimation anim = Charge.Animations[iter];

                if (anim != null)
                {
                    // Charge animations are always rescaled, looping or not.
                    anim.SetFPS(anim.GetFrameCount() / fireTime);
                    anim.Reset();
                }
            }
        }
    }

    private void SpawnImpact(VehicleView otherVehicle, Vector3 point)
    {
        // Sparks appear only on vehicles of another team.
        if (otherVehicle.Model.Team != Weapons.Team)
        {
            var prefab = ResourceCache.Load<GameObject>(BulletImpactPrefab);
            if (prefab != null)
            {
                var impact = Pool.TryGet(prefab);
                impact.transform.position = point;
                impact.transform.rotation = transform.rotation;
            }
        }
    }

    /// <summary>
    /// Returns at once outside Playing, so recoil and fades pause.
    /// </summary>
    public void Tick(float deltaTime)
    {
        if (Weapons.GameSession.State != GameSessionModel.GameState.Playing)
        {
            return;
        }

        if (Sprite != null && Weapons.WeaponStateMap.ContainsKey(HardPoint))
        {
            var state = Weapons.WeaponStateMap[HardPoint];
            // Z angle from straight up, counterclockwise. An aim of (0,1) gives 0, (1,0) gives −90
            // and (−1,0) gives 90.
            var rot = Mathf.Atan2(-state.AimDirection.x, state.AimDirection.y) * Mathf.Rad2Deg;

            if (HardPoint.rotateParent)
            {
                // With rotateParent, the whole vehicle object turns and sprite flipping is
                // skipped.
                Parent.transform.rotation = Quaternion.Euler(0, 0, rot);
            }
            else
            {
                if (AllowRotation)
                {
                    Sprite.transform.rotation = Quaternion.Euler(0, 0, rot);
                }

                if (FlipSpriteForRotation)
                {
                    // When aim x is zero or less, rot is zero or more and the prefab flip is kept.
                    // Aiming right mirrors the sprite, and its flash and charge children follow.
                    Sprite.flipX = rot >= 0 ? StartFlip : !StartFlip;

                    UpdateSprites(MuzzleFlashes, MuzzleFlash);
                    UpdateSprites(Charges, Charge);
                }
            }

            if (Reticle != null)
            {
                if (HardPoint.targetType == TargetType.Input || HardPoint.launchType == LaunchType.Input)
                {
                    Reticle.transform.position = Weapons.GameSession.InputController.Runner.Location + Vector2.up * 1300;
                }
            }
        }

        //handle recoil.
        if (recoilTimeRemaining > 0)
        {
            // Moves from the kicked-back point to StartPosition as elapsed time runs from 0 to
            // recoilDuration, eased by Easing.OutQuad.
            transform.localPosition = Vector3.Lerp(recoilOrigin, StartPosition, Easing.OutQuad(recoilDuration - recoilTimeRemaining, recoilDuration));
            recoilTimeRemaining -= deltaTime;
        }

        //handle flash fade
        if (muzzleFlashFadeTimeRemaining > 0)
        {
            // Alpha runs from 1 down to 0 over muzzleFlashFadeDuration.
            float fade = Mathf.Lerp(1f, 0f, Easing.OutQuad(muzzleFlashFadeDuration - muzzleFlashFadeTimeRemaining, muzzleFlashFadeDuration));
            foreach (var renderer in MuzzleFlashes)
            {
                var c = renderer.color;
                c.a = fade;
                renderer.color = c;
            }

            muzzleFlashFadeTimeRemaining -= deltaTime;
        }

        //handle charges fade.
        if (chargesFadeDelayRemaining > 0)
        {
            // Charges stay hidden during the delay, then fade in from 0 to 1.
            chargesFadeDelayRemaining -= deltaTime;
        }
        else if (chargesFadeTimeRemaining > 0)
        {
            for (int iter = 0; iter < Charges.Length; iter++)
            {
                var renderer = Charges[iter];

                var c = renderer.color;
                c.a = Mathf.Lerp(0f, 1f, Easing.OutQuad(chargesFadeDuration - chargesFadeTimeRemaining, chargesFadeDuration));
                renderer.color = c;
            }

            chargesFadeTimeRemaining -= deltaTime;
        }
    }

    /// <summary>
    /// Relies on renderers being the same array recorded by InitPositionRotations. When the flip
    /// differs from StartFlip, x and z rotation are negated; otherwise they are restored.
    /// </summary>
    private void UpdateSprites(SpriteRenderer[] renderers, PositionRotations positionRotations)
    {
        for (int iter = 0; iter < renderers.Length; iter++)
        {
            renderers[iter].transform.localPosition = new Vector3(StartFlip != Sprite.flipX ? -positionRotations.Positions[iter].x : positionRotations.Positions[iter].x, positionRotations.Positions[iter].y, positionRotations.Positions[iter].z);
            renderers[iter].transform.localRotation = Quaternion.Euler(0, 0, StartFlip != Sprite.flipX ? -positionRotations.Rotations[iter] : positionRotations.Rotations[iter]);
        }
    }

    #region IPoolable

    public void OnPoolAwake()
    {
        if (PooledObject == null)
        {
            PooledObject = GetComponent<PooledGameObject>();
        }
    }

    /// <summary>
    /// Detaches from the system's commands so the pooled instance gets no more shots until Init
    /// runs again.
    /// </summary>
    public void OnPoolSleep()
    {
        Weapons.OnHardpointFired.RemoveListener(OnHardpointFired);
        Weapons.OnLaserBeamFired.RemoveListener(OnLaserBeamFired);
    }

    #endregion

    #region IPoolableGameObject

    GameObject IPoolableGameObject.gameObject
    {
        get { return gameObject; }
    }

    #endregion
}
