/*
 * Follows up a rating prompt. Activate sets the bubble text for a happy or unhappy player. OnYes
 * locks input, grants the configured rating reward straight to the profile, and then either opens
 * the store page and plays the reward through the profile, or opens a feedback email and plays the
 * effect directly. Both paths close the dialog after a short delay. SendMail builds a mailto URL
 * with percent-encoded subject and body.
 */
using System.Collections;
using System.Runtime.InteropServices;
using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.UI;

public class RateGameDialog : BaseDialog
{
	public Text BubbleText;

	public RewardEffects RewardEffects;

	private bool IsGoodCandidateToRate;

    /// <summary>
    /// Used both as the reward effect's delay and as the wait before closing.
    /// </summary>
    public const float kRewardDelay = 0.50f;

	protected override bool CanCloseFromEscKey
	{
		get { return true; }
	}

    /// <summary>
    /// A native plugin call; the tutorial phase treats a nonzero result as meaning this dialog is
    /// not needed.
    /// </summary>
    [DllImport("__Internal")]
    public static extern int SpaceApe_TryRateGameDialog();

	internal void Activate(bool isGoodCandidateToRate)
	{
		IsGoodCandidateToRate = isGoodCandidateToRate;
		if (IsGoodCandidateToRate)
		{
			BubbleText.text = Lang.Tran("rate-game-positive", "Great! You can tell others to join the party! I'll give you a few Gems for the effort!");
		}
		else
		{
			BubbleText.text = Lang.Tran("rate-game-negative","Sad to hear that... Drop me a mail and we'll use your feedback to make it better!");
		}
	}

    public void OnYes()
    {
	    // Locking input first stops a second tap from granting the reward twice.
	    CanvasGroup.interactable = false;

	    var resource = GameConfigHandler.Instance.GlobalConfig.RewardForRating;

	    // The reward is applied and saved before any effect plays, so the grant does not depend on
	    // the coroutine finishing.
	    App.Instance.Profile.ApplyResource(resource.type, resource.amount, false, false, true);
	    App.Instance.Profile.MarkDirty();

        if (IsGoodCandidateToRate)
		    StartCoroutine(RatingProcess(resource));
        else
        {
			StartCoroutine(FeedbackProcess(resource));
        }
    }

	public void OnNo()
	{
		Close();
	}

	private IEnumerator RatingProcess(Resource resource)
	{
        Application.OpenURL("market://details?id="
                                 + Application.identifier);

		yield return App.Instance.Profile.ProcessReward(this.RewardEffects, new RewardEffects.RewardEffectParameters(resource.type, resource.amount, 0, kRewardDelay));

        yield return new WaitForSeconds(kRewardDelay);

        Close();
    }

	private IEnumerator FeedbackProcess(Resource resource)
	{
		GiveFeedback();

		yield return this.RewardEffects.AddResource(new RewardEffects.RewardEffectParameters(resource.type,
			resource.amount, 0, kRewardDelay));


		yield return new WaitForSeconds(kRewardDelay);

		Close();
	}

	public void GiveFeedback()
	{
	    PlayerProfile profile = App.Instance.Profile;
		// Format slots 0 to 5 in the body take the name, clide, device model, game version,
		// language and league tier; the subject takes the clide.
		SendMail(string.Format(
			Lang.Tran("feedback-report-subject", "Feedback Report: {0}"), profile.GetServerOrLocalClide()), string.Format(
				Lang.Tran("feedback-report-body", @"Hi! 

I have some feedback regarding Fastlane:

<enter feedback here>

Sincerely, 
{0}. 

Please do not write below this line 
________________________________________________________________________ 
Clide: {1}
Device: {2}
Version: {3}
Language: {4}
League: {5}
"),
		profile.Name, profile.GetServerOrLocalClide(), SystemInfo.deviceModel, GameVersion.Full, DeviceSettings.Language, profile.LeagueTier));
	}


	public static void SendMail(string subject, string body)
	{
		var url =
			"mailto:" + To() + "?" +
			URLPart("subject=", subject) +
			URLPart("&body=", body);

		Debug.Log(url);
		Application.OpenURL(url);
	}

	static string To()
	{
		return "support@game-support.example";
	}

	static string URLPart(string prefix, string body)
	{
		// An empty part is left out entirely, including its key.
		if (string.IsNullOrEmpty(body))
		{
			return string.Empty;
		}
		// EscapeURL turns spaces into '+', which mailto does not decode, so "Hi there" becomes
		// "Hi+there" and then "Hi%20there".
		return prefix + WWW.EscapeURL(body).Replace("+", "%20");
	}
}
