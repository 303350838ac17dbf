using Pangolin;
using UnityEngine;
using UnityEngine.UI;
using com.torvinex.utils;

/// <summary>
/// One armour slot; SpriteRenderer is toggled per level and Levels is indexed by layer, so it needs
/// at least four entries.
/// </summary>
[System.Serializable]
public class ArmorSection {
    public Image SpriteUI;
    public SpriteRenderer SpriteRenderer;
    public Sprite[] Levels;
}

public class ArmorView : MonoBehaviour , IPoolableGameObject {
    public ArmorSection[] ArmorSections;

    public VehicleModel Model { get; private set; }
    public GameObjectPool Pool { get; private set; }
    public PooledGameObject PooledObject { get; private set; }
    
    GameObject IPoolableGameObject.gameObject
    {
        get { return gameObject; }
    }

    public void OnPoolAwake() {
        if(PooledObject == null) {
            PooledObject = GetComponent<PooledGameObject>();
        }
    }

    public void OnPoolSleep() {

    }

    public static ArmorView MakeView(VehicleModel model, GameObject parent, GameObjectPool pool) {
        // A failed load is logged and no armour view is made.
        var prefab = ResourceCache.Load<ArmorView>(model.Template.armorPrefab);
        if(!prefab) {
            Debug.LogError("FAILED to load " + model.Template.armorPrefab);
            return null;
        }

        // Reuses a pooled instance; Init resets its state since it may hold a previous vehicle's
        // armour.
        var pooled = pool.TryGet(prefab.gameObject);
        pooled.transform.SetParent(parent.transform, false);

        var view = pooled.gameObject.GetComponent<ArmorView>();
        view.Init(model, pool);
        return view;
    }
    
    void Init(VehicleModel model, GameObjectPool pool) {
        Model = model;
        Pool = pool;
        transform.localPosition = UnityEngine.Vector2.zero;
        
        // Upgrade level plus 2 is the number of armour units to show, e.g. level 0 shows 2 units.
        var level = model.GetUpgradeLevel(Model.Template.levelSystem.armorUpgrade) + 2; // There are 13 upgrades levels in the upgrade bar, 12 levels of health(armor), plus the base 1
        // Deactivate armor bars
        for(int i = 0; i < ArmorSections.Length; i++) {
            // All slots are hidden first so a reused instance shows no leftover units.
            ArmorSections[i].SpriteRenderer.enabled = false;
        }
        // Up-to max units, we want to turn on a section if it has even one health remaining. Each section holds 3 levels
        for(int layers = 0, armor = 0; layers < 4 && armor < level; layers++) { // Only 4 layers to a section
            for(int squares = 0; squares < ArmorSections.Length && armor < level; armor++, squares++) { // Sections per layer = sprites.length
                // Make the sprite visible
                ArmorSections[squares].SpriteRenderer.enabled = true;
            
                // Determine which layers to show given current health
                if(armor + ArmorSections.Length >= level) {
                    ArmorSections[squares].SpriteRenderer.sprite = ArmorSections[squares].Levels[layers];
                } 
            }
        }
    }
}
