/*
 * Makes a poolable badge for a player buff, with an amount label, an optional duration label and
 * an icon. Awake makes sure a PooledGameObject is attached, and the pool hooks do nothing.
 * Set(PlayerBuffTemplate) picks the first case that fits: a key recharge bonus with the
 * SoftCurrency2 icon, a tagged buff with a duration, or a tagged buff with a race limit. A buff
 * that fits none leaves the labels unchanged.
 */
using com.torvinex.pangolin.config;
using com.torvinex.utils;
using UnityEngine;
using UnityEngine.UI;

public class ResourceBoostSymbol : MonoBehaviour, IPoolableGameObject
{
    public PooledGameObject PooledObject { get; private set; }

    [SerializeField]protected Text BoostAmountLabel;
    [SerializeField]protected Text BoostDurationLabel;
    [SerializeField]protected Image ResourceIcon;

    void Awake()
    {
        PooledObject = this.gameObject.AddMissingComponent<PooledGameObject>();
    }

    public void OnPoolAwake(){}
    public void OnPoolSleep(){}
    GameObject IPoolableGameObject.gameObject { get { return this.gameObject; } }

    void Set(string mainLabelText, string subLabelText, Sprite resourceIconSprite)
    {
        if (BoostAmountLabel)
        {
            BoostAmountLabel.text = mainLabelText;
        }
        if (BoostDurationLabel)
        {
            // The duration label is hidden whenever the subtext is null or empty.
            BoostDurationLabel.gameObject.SetActive(!string.IsNullOrEmpty(subLabelText));
            BoostDurationLabel.text = subLabelText;
        }
        if (ResourceIcon)
        {
            ResourceIcon.sprite = resourceIconSprite;
        }
    }

    internal void Set(PlayerBuffTemplate playerBuff)
    {
        // A nonzero recharge bonus wins over the tag cases. A DurationSeconds of 0 gives zero
        // ticks, so only the bonus text is shown.
        if (playerBuff.KeyRechargeRateBonusPercent != 0)
        {
            var duration = System.TimeSpan.FromSeconds(playerBuff.DurationSeconds);
            Set(NumberUtil.TranBonusPercent(playerBuff.KeyRechargeRateBonusPercent),
                duration.Ticks <= 0 ? null : Lang.Tran("resource-boost-for-duration", "Duration", DateUtils.CreateShortTimeSpanString(duration), "for [Duration]"),
                GameConfigHandler.Instance.GetResourceSprite(ResourceType.SoftCurrency2));
        }else
        if (playerBuff.Tag != null && playerBuff.Tag.icon != null && playerBuff.DurationSeconds > 0)
        {
            var duration = System.TimeSpan.FromSeconds(playerBuff.DurationSeconds);
            
            // Tagged buffs take their text from the tag description and their icon from the tag's
            // path through ResourceCache.
            Set(playerBuff.Tag.desc.Tran(),
                duration.Ticks <= 0 ? null : Lang.Tran("player-buff-for-duration", "Duration", DateUtils.CreateShortTimeSpanString(duration), "[Duration]"),
           
                ResourceCache.Load<Sprite>(playerBuff.Tag.icon));
        }else
        if (playerBuff.Tag != null && playerBuff.Tag.icon != null && playerBuff.RaceAmountLimit > 0)
        {
            // Race-limited buffs show a count in the "x[Number]" form and never show a duration.
            Set(Lang.Tran("times-number", "Number", StringUtils.AddCommasToInt(playerBuff.RaceAmountLimit), "x[Number]"),
                null, ResourceCache.Load<Sprite>(playerBuff.Tag.icon));
        }
    }
}
