/*
 * Results screen for the active event mission. Activate shows the event title and this race's
 * currency pickups and sets the bar to the progress before this race. It then animates the bar and
 * the counter to the mission's current progress. At the end of the animation, a completed mission
 * plays the completion sequence before Complete; otherwise Complete runs directly.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EventResults : BaseResults
{
    [SerializeField]
    private Image FillImage;
    [SerializeField]
    private Text EventTitle;
    [SerializeField]
    private Text Collected;
    [SerializeField]
    private Text MissionProgressText;
    [SerializeField]
    private UIAnimSequence OnMissionCompleteSequence;

    Sequence EventResultsAnimationSequence;

    public override void Activate(bool playOut = true)
    {
        base.Activate(playOut);

        OnMissionCompleteSequence.gameObject.SetActive(false);

        //Setup the UI Quickly
        PlayerMissions.MissionEntry activeEventMission = GameSession.Player.Events.ActiveMission;

        EventTitle.text = Lang.Tran(activeEventMission.Template.Name);

        long totalCollectedThisRace = GameSession.Player.Stats.Get(com.torvinex.pangolin.config.StatType.PickupCurrency1Amount, com.torvinex.pangolin.config.StatScopeType.Race);

        Collected.text = totalCollectedThisRace.ToString();
        long totalCollected = GameSession.Player.Stats.Get(com.torvinex.pangolin.config.StatType.PickupCurrency1Amount, com.torvinex.pangolin.config.StatScopeType.Global);
        // Progress before this race is the global pickup total minus this race's amount, measured
        // from the mission's start value. Example: Start 50, global 120, race 30 and Amount 100
        // give 40 before, a fill of 0.4; Current 120 gives 70 and 0.7 after.
        long totalCollectedBeforeEvent = totalCollected - totalCollectedThisRace;

        long progressCollected = totalCollectedBeforeEvent - activeEventMission.Entry.Start;
        FillImage.fillAmount = Mathf.Clamp01((float)progressCollected / (float)activeEventMission.Template.Amount);

        long newProgressCollected = activeEventMission.Entry.Current - activeEventMission.Entry.Start;
        float newFillAmount = Mathf.Clamp01((float)newProgressCollected / (float)activeEventMission.Template.Amount);

        // When progress is unchanged, the fill runs for 0.1 s instead of 1 s and no tally sound
        // plays.
        float overrideFillTime = progressCollected == newProgressCollected ? 0.1f : 1.0f;

        // "{0}" is passed as the current value, leaving a placeholder in the string that the
        // counting animation receives with the total already filled in.
        string progressEventStr = Lang.Tran("mission-progress-of-total-nocolor", new System.Collections.Generic.Dictionary<string, string>
        {
            {"current", "{0}"},
            {"total", activeEventMission.Template.Amount.ToString() }
        },
        "[current]/[total]");

        // The counter starts from the earlier progress, capped at the mission amount.
        int displayEventProgress = Mathf.Min((int)progressCollected, (int)activeEventMission.Template.Amount);
        if (progressCollected != newProgressCollected)
        {
            App.Instance.Sound.Play("tally");
        }

        EventResultsAnimationSequence = DOTween.Sequence()
            .SetDelay(0.5f)
            .Append(FillImage.DOFillAmount(newFillAmount, overrideFillTime))
            .Join(MissionProgressText.DoCountText(displayEventProgress, newProgressCollected, overrideFillTime, progressEventStr).SetEase(Ease.Linear))
            .OnComplete(() =>
                {
                    if (activeEventMission.Entry.Complete)
                    {
                        OnBarFillFinish();
                    }
                    else
                    {
                        Complete();
                    }
                }
            );
    }

    private void OnBarFillFinish()
    {
        if (OnMissionCompleteSequence != null)
        {
            // Complete runs on the completion sequence's end event rather than immediately.
            OnMissionCompleteSequence.Events.OnSequenceComplete.AddListener(Complete);
            OnMissionCompleteSequence.OnTriggerSequence();
        }
        else
        {
            Complete();
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A click first skips the intro. Only once the intro has finished does a click jump
            // the bar animation to its end with callbacks, so the completion path still runs.
            if (IntroSequence.IsPlaying())
            {
                IntroSequence.DOComplete(true);
            }
            else if (EventResultsAnimationSequence != null && EventResultsAnimationSequence.IsPlaying())
            {
                EventResultsAnimationSequence.Complete(true);
            }
        }
    }
}
