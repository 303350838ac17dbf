/*
 * Pooled view for an obstacle's foreshadow. MakeView takes an instance of the definition's
 * foreshadow prefab from a pool and binds it to the model. Each Tick scales the view to the
 * definition's foreshadowWorldSize and moves it to the ForeshadowRunner's position and distance.
 */
using UnityEngine;
using com.torvinex.utils;

public class ForeshadowView : MonoBehaviour, ITickable, IPoolableGameObject {
    GameObject IPoolableGameObject.gameObject { get { return gameObject; } }

    public ObstacleModel Model { get; private set; }
    public GameObjectPool Pool { get; private set; }
    public PooledGameObject PooledObject { get; private set; }

    public SpriteRenderer Sprite { get; protected set; }

    /// <summary>
    /// Gives null for obstacles without a loadable foreshadow prefab; otherwise takes an instance from the
    /// pool and sets it up.
    /// </summary>
    public static ForeshadowView MakeView(ObstacleModel model, GameObject parent, GameObjectPool pool) {
        if (string.IsNullOrEmpty(model.Definition.foreshadowPrefab)) return null;

        var template = ResourceCache.Load<GameObject>(model.Definition.foreshadowPrefab);
        if (template == null) {
            Debug.LogError("FAILED to load " + model.Definition.foreshadowPrefab);
            return null;
        }
        var instance = pool.TryGet(template);
        // Passing false keeps the prefab's local transform under the new parent.
        instance.transform.SetParent(parent.transform, false);
        // A reused pool instance may already carry the component, which is then reused instead of
        // added again.
        var view = instance.gameObject.AddMissingComponent<ForeshadowView>();
        view.Init(model, pool);
        return view;
    }

    protected virtual void Start() {
        UpdateSprite();
    }

    protected void UpdateSprite() {
        // Tick skips scaling until Start has found a SpriteRenderer with a sprite.
        Sprite = GetComponentInChildren<SpriteRenderer>();
    }

    protected virtual void Init(ObstacleModel model, GameObjectPool pool) {
        this.Model = model;
        this.Pool = pool;
    }

    public virtual void Tick(float deltaTime) {
        if (Model != null && Model.Definition != null) {
            if (Sprite != null && Sprite.sprite != null) {
                // The scale is worked out from the sprite's height in its own units.
                var scale = ViewManager.CalculateWorldScale(Model.Definition.foreshadowWorldSize, Sprite.sprite.bounds.size.y);
                transform.localScale = new Vector3(scale, scale, 1);
            }

            if (Model.ForeshadowRunner != null) {
                // The runner's Position becomes x and its Distance becomes y.
                transform.position = new Vector3(Model.ForeshadowRunner.Position, Model.ForeshadowRunner.Distance, 0);
            }
        }
    }

    #region pooling

    public void OnPoolAwake() {
        // The PooledGameObject is looked up only on the first wake and reused after that.
        if (this.PooledObject == null) PooledObject = GetComponent<PooledGameObject>();
    }

    public void OnPoolSleep() {}

    #endregion
}
