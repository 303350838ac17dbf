/*
 * Offers a rewarded video for one video event. Show fills in the title, text, art, call-to-action
 * and a row of reward items. Update counts the timer down and cancels once the event ends. The two
 * handlers either start the video or close the prompt and recheck the event state.
 */
using UnityEngine;
using UnityEngine.UI;
using com.torvinex.pangolin.model;
using shared.unity.service.remoteconfig;
using com.torvinex.pangolin.config;
using com.torvinex.unityui;
using System;
using com.torvinex.pangolin.ui;
using Rewards;

public class VideoPromptDialog : BaseDialog {

    // UI Element References
    public Image Character;
    public Text VideoTitle;
    public Text VideoText;
    public Text Timer;
    public UITextSymbol YesButton;
    public Image Emote;
    public ResourceSymbol ResourceItem;
    public ResourceBoostSymbol ResourceBoostItem;
    [SerializeField]
    private ChestAmountIcon chestItem;
    public Transform Content;

    // Member Vars
    VideoEntryTO Entry;
    VideoEventTemplate Template;

    /// <summary>
    /// A missing entry or template cancels at once. A Standard chest is expanded: a buff reward
    /// adds its bonus resources only when a game session is passed, plus a boost item when it
    /// raises key recharge, and a currency reward adds one symbol. Any other chest type appears as
    /// a single chest icon.
    /// </summary>
    public void Show(VideoEntryTO entry, VideoEventTemplate template, GameSessionModel gameSession = null) {

        this.Entry = entry;
        this.Template = template;
        
        if (Entry == null || Template == null) {
            Cancel();
            return;
        }

        if (!string.IsNullOrEmpty(this.Template.Sprite)) {
            ResourceCache.LoadSpriteIntoImage(this.Template.Sprite, this.Character);
        }

        this.VideoTitle.text = Lang.Tran(this.Template.Title);
        this.VideoText.text = Lang.Tran(this.Template.Content);

        this.Timer.gameObject.SetActive(Entry.HasTimer);

        if (this.Emote && !string.IsNullOrEmpty(template.Emote)) {
            ResourceCache.LoadSpriteIntoImage(template.Emote, this.Emote);
        }

        if (this.YesButton && template.CTAText != null) {
            this.YesButton.Text = Lang.Tran(template.CTAText);
        }

        if (this.Template.Reward != null) {
            if (this.Template.Reward.chestType == ChestType.Standard) {
                foreach (var reward in this.Template.Reward.GetRewards()) {
                    if (reward is PlayerBuffReward) {
                        var buffReward = (PlayerBuffReward)reward;
                        if (gameSession != null)
                        {
                            foreach (var resource in gameSession.SessionResources.ComputeBonusResources(buffReward.PlayerBuff))
                            {
                                this.AddCurrencyToCarousel(resource);
                            }
                        }
                        if (buffReward.PlayerBuff.KeyRechargeRateBonusPercent > 0) {
                            var boost = Instantiate(this.ResourceBoostItem, this.Content, false);
                            boost.Set(buffReward.PlayerBuff);
                            boost.gameObject.SetActive(true);
                        }
                    } else if (reward is CurrencyReward) {
                        this.AddRewardToCarousel((CurrencyReward)reward);
                    }
                }
            } else {
                this.AddChestToCarousel(this.Template.Reward);
            }
        }
    }

    /// <summary>
    /// Rewards without a currency add nothing, and the amount shown is the one RewardUtil adjusts
    /// for the current level.
    /// </summary>
    private void AddRewardToCarousel(CurrencyReward reward) {

        if (reward.Currency != null) {
            var symbol = Instantiate(this.ResourceItem, this.Content, false);
            symbol.Set(reward.Currency.type, RewardUtil.GetModifiedRewardAmountAtCurrentLevel(reward));
            symbol.gameObject.SetActive(true);
        }
    }

    private void AddCurrencyToCarousel(Resource resource) {
        var symbol = Instantiate(this.ResourceItem, this.Content, false);
        symbol.Set(resource.type, resource.amount);
        symbol.gameObject.SetActive(true);
    }

    private void AddChestToCarousel(ChestTemplate chest) {
        var symbol = Instantiate(this.chestItem, this.Content, false);
        symbol.Setup(chest);
        symbol.gameObject.SetActive(true);
    }

    /// <summary>
    /// A null entry triggers Cancel on every frame. An expired timed entry also triggers Cancel,
    /// yet the negative span is still written to the timer text on that frame.
    /// </summary>
    protected override void Update() {
        base.Update();
        if (Entry == null) {
            Cancel();
            return;
        }
        if (Entry.HasTimer) {
            DateTime utcNow = DateTime.UtcNow;
            int now = DateUtils.DateTimeToUnixSecs(utcNow);
            int end = Entry.UnixEventEndSecs;
            int deltaSeconds = end - now;
            if (deltaSeconds < 0) {
                Cancel();
            }
            this.Timer.text = DateUtils.CreateFriendlyTimeSpanString(deltaSeconds, string.Empty);
        }
    }

    public void OnVideoAdButtonPressed() {
        this.Close();
        // A non-positive event duration is reported as 0, and a missing reward is reported with a
        // null id.
        PangolinAnalytics.TrackAdStart(AdsType.RewardedVideo, this.Template.EventDuration <= 0 ? 0 : this.Template.EventDuration, this.Template.Reward == null ? null : this.Template.Reward.id);
        App.Instance.Profile.Videos.WatchVideo();
    }

    /// <summary>
    /// Does nothing while the opening transition is playing. Because Update calls this again on
    /// later frames, a cancel from a null or expired entry takes effect once the transition ends.
    /// </summary>
    public void Cancel() {

        if (TransitionIn != null && TransitionIn.IsPlaying()) {
            return;
        }

        this.Close();

        App.Instance.Profile.Videos.CheckAllEventDurations();

        // Clean up if the Video is a one-shot (i.e. does not have a countdown timer)
        if (Entry != null && !Entry.HasTimer) {
            App.Instance.Profile.Videos.ResetActiveEvent();
        }
    }
}
