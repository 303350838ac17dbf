/*
 * Shows a notification for a timed video event. Set fills in the character sprite, an optional
 * rooster badge and the countdown from an entry and its template. A tap opens a video prompt on
 * the overlay layer. Update fades the notification out while that prompt is open and back in once
 * it closes.
 */
using UnityEngine;
using shared.unity.service.remoteconfig;
using com.torvinex.pangolin.config;
using UnityEngine.UI;
using System;
using com.torvinex.pangolin.model;

public class VideoNotification : MonoBehaviour {

    public Image Character;
    public GameObject Rooster;
    public Text RoosterCount;
    public Button Button;
    public Text Countdown;
    public CanvasGroup CanvasGroup;

    public VideoPromptDialog Dialog {get;private set;}

    public VideoEntryTO ActiveEvent {
        get;
        private set;
    }

    public VideoEventTemplate ActiveTemplate {
        get;
        private set;
    }

    private float alphaVelocity;

    /// <summary>
    /// Null entries, untimed entries and race-results entries are ignored, and the previously set
    /// event stays in place.
    /// </summary>
    public void Set(VideoEntryTO entry, int roosterCount = 0) {
        if (entry == null || entry.Event == VideoEventType.OnRaceResults || entry.HasTimer == false) {
            return;
        }
        this.ActiveEvent = entry;
        this.ActiveTemplate = GameConfigHandler.Instance.Data.GetVideoEventDatabaseById(ActiveEvent.ActiveEvent);

        ResourceCache.LoadSpriteIntoImage(ActiveTemplate.Sprite, Character);

        if (Rooster != null)
        {
            Rooster.SetActive(roosterCount > 0);
        }
        if (RoosterCount != null)
        {
            RoosterCount.text = roosterCount.ToString();
        }

        Countdown.text = GetTimeRemaining();
    }

    /// <summary>
    /// A closed dialog is dropped first, so the alpha target is 0 only while a dialog is open;
    /// SmoothDamp eases toward it with a 0.2 s smoothing time.
    /// </summary>
    void Update() {
        if (Dialog != null) {
            if (Dialog.IsClosed) {
                Dialog = null;
            }
        }
        float targetAlpha = (Dialog != null) && (Dialog.IsClosed == false) ? 0 : 1;
        this.CanvasGroup.alpha = Mathf.SmoothDamp(this.CanvasGroup.alpha, targetAlpha, ref alphaVelocity, 0.2f);
    }

    public void SetTimer(string time) {
        this.Countdown.text = time;
    }

    /// <summary>
    /// Time left is the event's end in Unix seconds minus the current time; an end that has already
    /// passed gives a negative span, which is passed to the formatter unchanged.
    /// </summary>
    public string GetTimeRemaining() {
        if (ActiveEvent == null) {
            return string.Empty;
        }
        DateTime utcNow = DateTime.UtcNow;
        int now = DateUtils.DateTimeToUnixSecs(utcNow);
        int end = ActiveEvent.UnixEventEndSecs;
        int deltaSeconds = end - now;
        return DateUtils.CreateFriendlyTimeSpanString(deltaSeconds, string.Empty);
    }

    public void OnClick() {

        // The prompt is created anew on each click and is kept in Dialog, so Update can track
        // whether it is open.
        RootUI ui = App.Instance.RootUI;
        
        Dialog = ui.AddPrefabToLayer<VideoPromptDialog>(Resources.Load<VideoPromptDialog>("UIPrefabs/VideoAdPrompt"), ui.OverlayLayer);
        Dialog.Init(ui);
        Dialog.Show(ActiveEvent, ActiveTemplate);
    }

    internal void SetActive(bool active) {
        if (gameObject.activeSelf != active) {
            gameObject.SetActive(active);
        }
    }
}
