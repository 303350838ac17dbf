/*
 * Runs the finished-race screen. When an event mission is active, event results are shown first,
 * followed by experience results and then score results; each panel's OnResultsComplete listener
 * starts the next one. After the score results it raises the Blocker and triggers the race-results
 * video, falling back to an interstitial when that does not succeed. Ad and chest events from the
 * profile bus start coroutines that show the ad or dialog and later move the session state to
 * Invalid.
 */
using UnityEngine;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.util;
using System.Collections;
using System.Linq;

public class FinishedHUD : BaseHUD
{
    public ScoreResults ScoreResults;
    public ExperienceResults ExperienceResults;
    public EventResults EventResults;
    public GameObject Blocker;

    private PlayerAds.TriggerVideoEventResult VideoResult;
    private PlayerAds.TriggerVideoEventResult InterstitialResult;

    public override bool IsRequiredState(GameSessionModel.GameState state)
    {
        return (state == GameSessionModel.GameState.Finished);
    }

    public override void Init(GameSessionModel gameSession)
    {
        base.Init(gameSession);
        ScoreResults.Init(gameSession);
        ScoreResults.OnResultsComplete.AddListener(ScoreResultsComplete);
        // Every panel stays hidden until its turn in the chain activates it.
        ScoreResults.gameObject.SetActive(false);

        ExperienceResults.Init(gameSession);
        ExperienceResults.OnResultsComplete.AddListener(ExperienceResultsComplete);
        ExperienceResults.gameObject.SetActive(false);

        EventResults.Init(gameSession);
        EventResults.OnResultsComplete.AddListener(EventResultsComplete);
        EventResults.gameObject.SetActive(false);

        App.Instance.ProfileUtil.CurrentProfileBus.AddListener<AdEventEvent>(OnVideoEvent, gameObject);
        App.Instance.ProfileUtil.CurrentProfileBus.AddListener<ChestAwardingEvent>(OnChestAwarding, gameObject);
        Blocker.SetActive(false);
    }

    public override void OnActivated()
    {
        if (GameSession.Player.Events.ActiveMission != null)
        {
            EventResults.Activate();
        }
        else
        {
            ExperienceResults.Activate();
        }
    }

    private void EventResultsComplete()
    {
        ExperienceResults.Activate();
    }

    private void ExperienceResultsComplete()
    {
        ScoreResults.Activate(false);
    }

    private void ScoreResultsComplete()
    {
        Blocker.SetActive(true);
        
		// The interstitial is tried only when the race-results video does not report Success.
		VideoResult = GameSession.Player.Videos.TriggerVideoEvent(VideoEventType.OnRaceResults);
        if (VideoResult != PlayerAds.TriggerVideoEventResult.Success)
        {
            InterstitialResult = GameSession.Player.Videos.TriggerVideoEvent(VideoEventType.Interstitial);
        }
    }

    public void Finished()
    {
        // During an interstitial the state is left alone, because OnInterstitialEventSequence sets
        // Invalid itself once the ad ends.
        if (GameSession.State != GameSessionModel.GameState.Intersitial) 
        {
            GameSession.State = GameSessionModel.GameState.Invalid;
        }
    }

    private void OnChestAwarding(ChestAwardingEvent e)
    {
        var rewards = e.Rewards;
        if (rewards != null && rewards.Any())
        {
            // Rewards are expanded before the chest dialog shows them. A null or empty reward list
            // opens no dialog.
            rewards = GameSession.EnumerateAndExpandRewards(rewards).ToArray();
            App.Instance.StartCoroutine(RewardHandler.OpenChestRewardDialog_Sequence(e.ChestTemplate, rewards, GameSession.Player.Resources.Level, !e.UserInitiated));
        }
    }

    private void OnVideoEvent(AdEventEvent e)
    {
        // The blocker is lowered while the ad or prompt is shown and raised again when it ends.
        Blocker.SetActive(false);
        
        VideoEventTemplate eventTemplate = e.VideoEvent;
        VideoEntryTO videoEvent = e.VideoEntry;

        if (eventTemplate.IsInterstitial)
        {
            GameSession.State = GameSessionModel.GameState.Intersitial;
            App.Instance.StartCoroutine(OnInterstitialEventSequence(videoEvent, eventTemplate));
        }
        else
        {
            App.Instance.StartCoroutine(OnVideoEventSequence(videoEvent, eventTemplate));
        }
    }

    private IEnumerator OnInterstitialEventSequence(VideoEntryTO videoEvent, VideoEventTemplate eventTemplate)
    {
        UIAnimSequence sponsorAnim;
        bool playing = App.Instance.Profile.Videos.WatchInterstitial(out sponsorAnim);
        // A duration of zero or less is reported as 0.
        PangolinAnalytics.TrackAdStart(AdsType.Interstitial, eventTemplate.EventDuration <= 0 ? 0 : eventTemplate.EventDuration, eventTemplate.Reward?.id);
        if (playing && sponsorAnim != null)
        {
            // Waits while either the sponsor animation or the interstitial ad is still playing.
            while (sponsorAnim.IsPlaying() || App.Instance.Ads.IsPlayingAd(AdsType.Interstitial))
            {
                yield return null;
            }
        }

        Blocker.SetActive(true);
        GameSession.State = GameSessionModel.GameState.Invalid;
    }
	
	private IEnumerator OnVideoEventSequence(VideoEntryTO videoEvent, VideoEventTemplate eventTemplate)
    {
        // Loads the video prompt from Resources and polls once per frame until the player closes
        // it.
        var videoAdDialog = App.Instance.RootUI.AddPrefabToLayer(Resources.Load<VideoPromptDialog>("UIPrefabs/VideoAdPrompt"), App.Instance.RootUI.TransitionLayer);
        videoAdDialog.Show(videoEvent, eventTemplate, GameSession);

        while (!videoAdDialog.IsClosed)
        {
            yield return null;
        }

        Blocker.SetActive(true);
    }

    public override void Close()
    {
        base.Close();
    }
}
