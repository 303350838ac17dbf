/*
 * Presents an obstacle model as a pooled sprite object. MakeView loads the template's prefab,
 * takes an instance from the pool, attaches this view and builds a weapon view for each hardpoint
 * that has a weapon. Tick maps the model's lane position to world x and its distance to world y,
 * and scales the sprite to the template's world size. Trigger contacts with vehicles become dodge
 * or collision calls on the model, and Explode spawns the explosion prefab and plays its sound.
 */
using System.Collections.Generic;
using com.torvinex.pangolin.config;
using com.torvinex.utils;
using UnityEngine;

public class ObstacleView : MonoBehaviour, ITickable, IPoolableGameObject
{
	/// <summary>
	/// Instance id captured at Init, so triggers can be ignored once the model carries a different
	/// id.
	/// </summary>
	private uint modelInstanceId;

	private List<WeaponView> Weapons = new List<WeaponView>();

	public ObstacleModel Model { get; private set; }

	public GameObjectPool Pool { get; private set; }

	public PooledGameObject PooledObject { get; private set; }

	public SpriteRenderer Sprite { get; private set; }

	public static ObstacleView MakeView(ObstacleModel model, GameObject parent, GameObjectPool pool)
	{
		if (model.Definition == null)
		{
			Debug.LogError("Template is NULL " + model);
		}
		GameObject original = ResourceCache.Load<GameObject>(model.Definition.prefab);
		if (original == null)
		{
			Debug.LogError("FAILED to load " + model.Definition.prefab);
			return null;
		}
		PooledGameObject pooledGameObject = pool.TryGet(original);
		pooledGameObject.transform.SetParent(parent.transform, false);
		ObstacleView obstacleView = pooledGameObject.gameObject.AddMissingComponent<ObstacleView>();
		obstacleView.Init(model, pool);
		for (int i = 0; i < model.Definition.weaponHardpoints.Length; i++)
		{
			// Only the weapon at index 0 of each hardpoint gets a view.
			int weaponId = 0;
			WeaponTemplate weapon = model.Weapons.GetWeapon(i, weaponId);
			if (weapon != null)
			{
				WeaponView weaponView = WeaponView.MakeView(model.Weapons, model.Definition.weaponHardpoints[i], weapon, pooledGameObject.gameObject, pool);
				if (weaponView != null)
				{
					obstacleView.Weapons.Add(weaponView);
				}
			}
		}
		return obstacleView;
	}

	protected void Start()
	{
		this.Sprite = base.GetComponent<SpriteRenderer>();
	}

	private void Init(ObstacleModel model, GameObjectPool pool)
	{
		this.Model = model;
		this.modelInstanceId = this.Model.InstanceId;
		this.Pool = pool;
	}

	public void Tick(float deltaTime)
	{
		if (this.Sprite && this.Sprite.sprite != null)
		{
			float scale = ViewManager.CalculateWorldScale(this.Model.Definition.worldSize, this.Sprite.sprite.bounds.size.y);
			// Flipped mirrors the sprite with a negative x scale, and the y scale stays positive.
			base.transform.localScale = new Vector3((!this.Model.Flipped) ? scale : (0f - scale), scale, 1f);
			// The lane position becomes x and the road distance becomes y.
			base.transform.position = new Vector3(this.Model.Runner.Position, this.Model.Runner.Distance, 0f);
		}
	}

	public void Explode()
	{
		if (string.IsNullOrEmpty(this.Model.Definition.explosionPrefab))
		{
			return;
		}
		GameObject original = ResourceCache.Load<GameObject>(this.Model.Definition.explosionPrefab);
		if (original == null)
		{
			Debug.LogError("FAILED to load " + this.Model.Definition.explosionPrefab);
		}
		PooledGameObject pooledGameObject = this.Pool.TryGet(original);
		pooledGameObject.transform.position = base.transform.position;
		App.Instance.Sound.Play("Explode");
	}

	protected void OnTriggerEnter2D(Collider2D other)
	{
		// The model now has a different id than at Init, so this contact no longer belongs to it.
		if (this.Model.InstanceId != this.modelInstanceId)
		{
			return;
		}
		VehicleCollisionEvent collisionEvent = other.transform.GetComponent<VehicleCollisionEvent>();
		if (collisionEvent == null)
		{
			return;
		}
		// The contact point is the midpoint between the two transforms.
		Vector3 contactPoint = Vector3.Lerp(other.transform.position, base.transform.position, 0.5f);
		// Dodge-only colliders produce a dodge. Other colliders go through the controller, which
		// keeps only hits on the active vehicle.
		if (collisionEvent.OnlySendDodgeEvent)
		{
			this.Model.OnDodge(collisionEvent.ParentVehicle.Model, contactPoint);
		}
		else
		{
			this.Model.Controller.CollisionEventFromView(collisionEvent.ParentVehicle.Model, contactPoint);
		}
	}

	public void OnPoolAwake()
	{
		// Caches the PooledGameObject component the first time the object wakes from the pool.
		if (this.PooledObject == null)
		{
			this.PooledObject = base.GetComponent<PooledGameObject>();
		}
	}

	public void OnPoolSleep()
	{
	}

	GameObject IPoolableGameObject.gameObject
	{
		get
		{
			return base.gameObject;
		}
	}
}
