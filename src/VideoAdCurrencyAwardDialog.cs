/*
 * Dialog that shows a rewarded currency and its amount by handing both to its serialized resource
 * symbol.
 */
using UnityEngine;
using com.torvinex.pangolin.config;

public class VideoAdCurrencyAwardDialog : BaseDialog {
    [SerializeField]
    private ResourceSymbol RewardResourceSymbol;

    public void Set(ResourceType rewardCurrency, int rewardAmount) {
        this.RewardResourceSymbol.Set(rewardCurrency, rewardAmount);
    }

}
