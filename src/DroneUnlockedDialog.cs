/*
 * Fills the unlock dialog for a drone with its translated name and with the sprite from the
 * SpriteRenderer on the template's prefab, tinted with its first colour set. It also fills the
 * star display when one is assigned and a headline chosen by unlock type. A null template leaves
 * every field as it was.
 */
using com.torvinex.pangolin.config;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class DroneUnlockedDialog : BaseDialog
{
    public enum UnlockTypes
    {
        Unlocked,
        RankedUp
    }

    public Text DroneTitle;
    public Image DroneSprite;
    public Text UnlockedText;

    [SerializeField]
    private UnlockedStarSprite unlockedStar;

    public void Set(DroneTemplate droneTemplate, UnlockTypes unlockType, int stars)
    {
        if (droneTemplate != null)
        {
            DroneTitle.text = Lang.Tran(droneTemplate.name);

            var asset = ResourceCache.Load<GameObject>(droneTemplate.prefab);

            var spriteRenderer = asset.GetComponent<SpriteRenderer>();

            DroneSprite.sprite = spriteRenderer.sprite;

            VehicleSpriteUtil.SetupColours(DroneSprite, droneTemplate.colors[0]);

            if (unlockedStar)
            {
                unlockedStar.Setup(stars);
            }

            if (UnlockedText != null)
            {
                // Only the two defined unlock types set text; any other value leaves UnlockedText
                // unchanged.
                switch (unlockType)
                {
                    case UnlockTypes.Unlocked:
                        UnlockedText.text = Lang.Tran("drone-unlocked", "UNLOCKED!");
                        break;

                    case UnlockTypes.RankedUp:
                        UnlockedText.text = Lang.Tran("drone-rankedup", "RANKED UP!");
                        break;
                }
            }
        }
    }
}
