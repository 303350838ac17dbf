/*
 * Runs the post-race experience screen. On Activate it records the player's XP and level, draws
 * the XP bar, and queues steps on a SequenceRunner. The queue holds a currency tally, one step per
 * beaten rival that has XP, a bonus-XP step, and a closing step; MissionResolved events add
 * mission steps while the screen is up. The runner starts only when the intro sequence completes.
 * Each step feeds XP into StartXPSequence, which carries leftover XP across level thresholds. A
 * click sets IsSkipped, which completes the tracked tweens and lets the current step finish at
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.util;
using UnityEngine.Serialization;

public class ExperienceResults : BaseResults {

    [Header("Rival Vars")]
    public UIAnimSequence RivalSequence;
    public Image RivalImage;
    public Text RivalName;

    [Header("BonusXP Vars")]
    public UIAnimSequence BonusXPSequence;
    public Image BonusXPImage;
    public Text BonusXPAmount;

    [Header("Mission Vars")]
    public UIAnimSequence MissionSequence;
    public Text MissionName;

    [Header("XP Vars")]
    public Image ProfilePic;
    public Image XPFillImage;
    public Text XPLevel;
    public Text XPAmount;
    public UIAnimSequence XPSequence;
    public RewardEffects RewardEffects;

    [Header("Currency Vars")]
    public Text SoftCurrency1Label;
    public Text PremiumCurrencyLabel;
    public UIAnimSequence SoftCurrencySequence;
    public UIAnimSequence PremiumCurrencySequence;

    private bool IsSkipped;

    private int CurrentSoftCurrency1;
    private int CurrentPremiumCurrency;
    private int CurrentXP;
    private int CurrentLevel;
    private PlayerLevelTemplate CurrentLevelTemplate;
    private PlayerLevelTemplate NextLevelTemplate;

    public readonly SequenceRunner SequenceRunner = new SequenceRunner();
    private List<Tween> ActiveTweens = new List<Tween>();

    /// <summary>
    /// With no next level this returns Int32.MaxValue, so the threshold can never be reached and XP
    /// stays in the current level.
    /// </summary>
    private int NextXP {
        get { return (NextLevelTemplate == null) ? Int32.MaxValue : NextLevelTemplate.XpRequired; }
    }

    /// <summary>
    /// Fraction of the way from the current level's threshold to the next one, for example (200 -
    /// 100) / (300 - 100) = 0.5. It needs CurrentLevelTemplate to be set, which Activate does
    /// before any use.
    /// </summary>
    private float CurrentXPProgress {
        get { return (float)(CurrentXP - CurrentLevelTemplate.XpRequired) / (float)(NextXP - CurrentLevelTemplate.XpRequired); }
    }

    public override void Activate(bool playOut = true) {
        base.Activate(playOut);

        XPSequence.PreloadSequence();
        BonusXPSequence.PreloadSequence(true);
        RivalSequence.PreloadSequence(true);
        MissionSequence.PreloadSequence(true);
        SoftCurrencySequence.PreloadSequence();
        PremiumCurrencySequence.PreloadSequence();

        // The runner is only started from OnIntroComplete, so no step plays before the intro
        // sequence has finished.
        IntroSequence.Events.OnSequenceComplete.AddListener(OnIntroComplete);

        // The listener is added before ResolveMissions runs below, so any MissionResolved raised
        // there queues its step after the rival steps and before the bonus step.
        GameSession.Player.EventBus.AddListener<MissionResolved>(OnMissionResolved);
        // Both labels start at "0" because the first tallies count up from 0.
        PremiumCurrencyLabel.text = SoftCurrency1Label.text = "0";

        if (ProfilePic) {
            ResourceCache.LoadSpriteIntoImage(GameSession.Player.ProfileImage, ProfilePic);
        }

        CurrentXP = GameSession.Player.Resources.Get(ResourceType.Xp);
        CurrentLevel = GameSession.Player.Resources.Level;
        CurrentLevelTemplate = GameSession.Player.Resources.GetLevel(CurrentLevel);
        NextLevelTemplate = GameSession.Player.Resources.GetLevel(CurrentLevel + 1);

        // At the top level there is no next threshold, so the bar is left empty and the amount
        // text blank.
        if (NextLevelTemplate != null) {
            XPFillImage.fillAmount = CurrentXPProgress;
            XPAmount.text = string.Format("{0}/{1}", (CurrentXP - CurrentLevelTemplate.XpRequired), (NextXP - CurrentLevelTemplate.XpRequired));
        } else {
            XPFillImage.fillAmount = 0;
            XPAmount.text = string.Empty;
        }
        XPLevel.text = string.Format("{0}", CurrentLevel);

        // Steps run in the order they are queued: start, rivals, missions, bonus XP, end.
        SequenceRunner.QueueAppend(StartSequence);

        foreach (var rivalProfile in GameSession.RivalsBeaten) {
            // Rivals that give no XP get no step.
            if (rivalProfile.XP > 0) {
                SequenceRunner.QueueAppend(RivalBeatenSequence, rivalProfile);
            }
        }

        List<PlayerMissions.MissionEntry> missionResolvedEntries = new List<PlayerMissions.MissionEntry>();
        GameSession.Player.Missions.ResolveMissions(ref missionResolvedEntries, MissionCategoryType.Legacy, true);
        GameSession.Player.Missions.ResolveMissions(ref missionResolvedEntries, MissionCategoryType.Tutorial, true);

        if (GameSession.XPRival.XP > 0) {
            SequenceRunner.QueueAppend(BonusXPGainedSequence, GameSession.XPRival);
        }

        SequenceRunner.QueueAppend(EndSequence);
    }

    /// <summary>
    /// The coroutine is hosted on the app's runner rather than on this component.
    /// </summary>
    private void OnIntroComplete() {
        SequenceRunner.Activate(App.Instance.CoroutineRunner);
    }

    public Tween TallySoftCurrency1() {
        CurrentSoftCurrency1 = GameSession.SessionResources.Get(ResourceType.SoftCurrency1);
        return Tally(SoftCurrency1Label, 0, CurrentSoftCurrency1).OnStart(() => SoftCurrencySequence.OnTriggerSequence());
    }

    public Tween TallyPremiumCurrency1() {
        CurrentPremiumCurrency = GameSession.SessionResources.Get(ResourceType.PremiumCurrency);
        return Tally(PremiumCurrencyLabel, 0, CurrentPremiumCurrency).OnStart(() => PremiumCurrencySequence.OnTriggerSequence());
    }

    /// <summary>
    /// Counts a label up over 0.45 s. Once a skip is in effect the tween completes at once;
    /// otherwise it is tracked so that Update can complete it on a click.
    /// </summary>
    private Tween Tally(Text label, int from, int to, string format = "{0:0}") {
        var tween = label.DoCountText(from, to, 0.45f, format);
        if (IsSkipped) {
            tween.Complete(true);
        } else {
            ActiveTweens.Add(tween);
        }
        return tween;
    }

    private IEnumerator StartSequence() {
        // Each step clears IsSkipped, so a click skips only the step that is playing.
        IsSkipped = false;
        TallySoftCurrency1();
        TallyPremiumCurrency1();

        // Pauses up to 0.6 s, and the pause ends early as soon as a click sets IsSkipped.
        yield return StartCoroutine(PredicateWait(0.6f, () => IsSkipped == false));
    }

    private IEnumerator EndSequence() {
        // Snaps the bar to the final progress in case a skipped tween left it mid-way.
        XPFillImage.fillAmount = CurrentXPProgress;
        yield return null;
        Complete();
    }

    private void OnMissionResolved(MissionResolved missionResolved) {
        SequenceRunner.QueueAppend(MissionCompleteSequence, missionResolved.mission);
    }

    /// <summary>
    /// Yields one frame at a time until duration seconds have passed or pred returns false; a null
    /// pred waits the full duration.
    /// </summary>
    private IEnumerator PredicateWait(float duration, Func<bool> pred = null) {
        float timer = 0;
        while (timer < duration && (pred == null || pred())) {
            timer += Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator BonusXPGainedSequence(GameSessionModel.RivalBeaten rivalProfile) {
        IsSkipped = false;
        ResourceCache.LoadSpriteIntoImage(rivalProfile.EntryModel.PortraitSprite, BonusXPImage);

        BonusXPAmount.text = rivalProfile.XP.ToString();
        BonusXPSequence.OnTriggerSequence();

        // When not skipped, the step waits for the XP animation. When skipped, it starts the
        // animation without waiting, and that animation completes its tweens immediately.
        if (!IsSkipped) {
            yield return StartCoroutine(StartXPSequence(rivalProfile.XP));
        } else {
            StartCoroutine(StartXPSequence(rivalProfile.XP));
        }

        if (!IsSkipped) {
            yield return StartCoroutine(PredicateWait(0.6f, () => IsSkipped == false));
        }

        // A click during the XP animation or the pause fast-forwards the banner animation.
        if (IsSkipped) {
            BonusXPSequence.Skip(true);
        }
    }

    private IEnumerator RivalBeatenSequence(GameSessionModel.RivalBeaten rivalProfile) {
        IsSkipped = false;
        ResourceCache.LoadSpriteIntoImage(rivalProfile.EntryModel.PortraitSprite, RivalImage);

        RivalName.text = LeaderboardUtil.GetName(rivalProfile.EntryModel);
        RivalSequence.OnTriggerSequence();

        if (!IsSkipped) {
            yield return StartCoroutine(StartXPSequence(rivalProfile.XP));
        } else {
            StartCoroutine(StartXPSequence(rivalProfile.XP));
        }

        if (!IsSkipped) {
            yield return StartCoroutine(PredicateWait(0.6f, () => IsSkipped == false));
        }

        if (IsSkipped) {
            RivalSequence.Skip(true);
        }
    }

    private IEnumerator MissionCompleteSequence(PlayerMissions.MissionEntry missionEntry) {
        IsSkipped = false;
        MissionName.text = Lang.Tran(missionEntry.Template.Name);
        MissionSequence.OnTriggerSequence();

        foreach (var reward in missionEntry.Template.Rewards) {
            switch (reward.type) {
                case ResourceType.SoftCurrency1:
                    // The from argument is read before the += is evaluated, so the tally runs from
                    // the old total to the new one, for example 50 to 70 for a reward of 20. It
                    // starts after 1.5 s and pulses the currency animation when it begins.
                    Tally(SoftCurrency1Label, CurrentSoftCurrency1, CurrentSoftCurrency1 += reward.amount).SetDelay(1.5f)
                        .OnStart(() => SoftCurrencySequence.OnTriggerSequence());
                    break;
                case ResourceType.PremiumCurrency:
                    Tally(PremiumCurrencyLabel, CurrentPremiumCurrency, CurrentPremiumCurrency += reward.amount).SetDelay(1.5f)
                        .OnStart(() => PremiumCurrencySequence.OnTriggerSequence());
                    break;
            }
        }

        var xpReward = ArrayUtils.Find(missionEntry.Template.Rewards, s => s.type == ResourceType.Xp);
        // A missing XP reward, or one with amount 0 or less, plays no XP animation.
        if (xpReward != null && xpReward.amount > 0) {
            if (!IsSkipped) {
                yield return StartCoroutine(StartXPSequence(xpReward.amount));
            } else {
                StartCoroutine(StartXPSequence(xpReward.amount));
            }
        }

        // Same pause-and-skip ending as the rival and bonus steps.
        if (!IsSkipped) {
            yield return StartCoroutine(PredicateWait(0.6f, () => IsSkipped == false));
        }

        if (IsSkipped) {
            MissionSequence.Skip(true);
        }
    }

    private IEnumerator StartXPSequence(int amount) {
        // Unless skipped, the XP reward effect plays after a wait of up to 1.5 s.
        if (!IsSkipped) {
            yield return StartCoroutine(PredicateWait(1.5f, () => IsSkipped == false));
            App.Instance.Profile.ProcessReward(RewardEffects, new RewardEffects.RewardEffectParameters(ResourceType.Xp, amount, 0, 0f, 0.65f));
        }

        // At the top level the bar does not move at all.
        if (NextLevelTemplate != null) {
            // Each pass either places all remaining XP inside the current level or fills the level
            // to its threshold and loops with the rest. Example: XP 250, level base 100, next 300,
            // amount 120. The first pass uses 50 to reach 300 and levels up; the second places the
            // other 70, so the text reads 0 to 70 over the next level's span.
            while (amount > 0) {
                XPSequence.OnTriggerSequence();
                if (IsSkipped) {
                    XPSequence.Skip(true);
                }

                if (CurrentXP + amount < NextXP) {
                    int from = CurrentXP;
                    CurrentXP += amount;
                    amount = 0;

                    // The text counts XP relative to the level's base, with the level's span fixed
                    // into the format string after the slash.
                    Tally(XPAmount, from - CurrentLevelTemplate.XpRequired, CurrentXP - CurrentLevelTemplate.XpRequired,
                        "{0:0}/" + (NextXP - CurrentLevelTemplate.XpRequired));
                    var tween = XPFillImage.DOFillAmount(CurrentXPProgress, 0.4f);
                    if (IsSkipped) {
                        tween.Complete(true);
                        RewardEffects.StopAllActiveEffects();
                    } else {
                        ActiveTweens.Add(tween);
                    }
                } else {
                    // XP still needed to reach the next threshold.
                    int toLevel = NextXP - CurrentXP;
                    CurrentXP += toLevel;
                    CurrentLevel++;

                    CurrentLevelTemplate = NextLevelTemplate;
                    // After the last level this is null, so NextXP becomes Int32.MaxValue and the
                    // remaining XP goes through the first branch.
                    NextLevelTemplate = GameSession.Player.Resources.GetLevel(CurrentLevel + 1);
                    amount -= toLevel;

                    // On completion the bar wraps to 0 and the labels show the new level, read
                    // from the state at the moment the tween finishes.
                    var fillTween = XPFillImage.DOFillAmount(1, 0.4f).OnComplete(() => {
                        XPFillImage.fillAmount = 0;
                        XPLevel.text = string.Format("{0}", CurrentLevel);
                        XPAmount.text = string.Format("{0}/{1}", 0, (NextXP - CurrentLevelTemplate.XpRequired));
                    });
                    if (IsSkipped) {
                        fillTween.Complete(true);
                    } else {
                        ActiveTweens.Add(fillTween);
                    }

                    if (!IsSkipped) {
                        // The 0.4 s wait matches the fill tween's length, so the wrap happens
                        // before the next pass animates.
                        yield return StartCoroutine(PredicateWait(0.4f, () => IsSkipped == false));
                    }

                    if (IsSkipped) {
                        RewardEffects.StopAllActiveEffects();
                    }
                }
            }
        }
    }

    public override void Complete() {
        // The listener is removed first so that no mission steps are queued onto a screen that has
        // finished.
        GameSession.Player.EventBus.RemoveListener<MissionResolved>(OnMissionResolved);
        base.Complete();
    }

    private void Update() {
        if (IsActive) {
            // Only the first click after a step resets IsSkipped has an effect. It completes the
            // tracked tweens and clears the list.
            if (!IsSkipped && Input.GetMouseButtonDown(0)) {
                IsSkipped = true;
                for (int i = 0; i < ActiveTweens.Count; i++) {
                    if (ActiveTweens[i] != null) {
                        ActiveTweens[i].Complete(true);
                    }
                }
                ActiveTweens.Clear();
            }
        }
    }

}
