using System.IO;
using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>Video offers on race results and the menu, against the server stand-in (offers need a connection).</summary>
	public class AdsTests {
		private const string ResultsPromptPath = "RootUI(Clone)/TransitionLayer/VideoAdPrompt(Clone)";
		private const string MenuPromptPath = "RootUI(Clone)/OverlayLayer/VideoAdPrompt(Clone)";

		[Fact]
		public void VideoOffersShowOnResultsAndMenuAndOnlyAFinishedAdPaysTheRewardOnce() {
			string data = NewData("pangolin-ads-");
			GameServer.Server server = StartServer(Path.Combine(data, "server"));
			try {
				StartSynced(data);
				// A first race: the menu offer wants one race played, so none shows yet.
				Assert.False(Active(MainMenuPath + "/VideoNotification"));
				Tap(MainMenuPath + "/PlayButton");
				RunUntil(() => Active(HudPath + "StartingHUD(Clone)"), "the start HUD");
				Input.SetTouch(true);
				GameSessionModel session = UnityEngine.Object.FindObjectOfType<GameRunner>().GameSession;
				RunUntil(() => session.State == GameSessionModel.GameState.Playing, "a race");
				Input.SetTouch(false);
				session.PlayerVehicle.Health.Kill(new DamageSource());
				RunUntil(() => Active(HudPath + "ContinueHUD(Clone)"), "the continue offer");
				Tap(HudPath + "ContinueHUD(Clone)/NoThanks");
				RunUntil(() => Active(ResultsPromptPath), "the results video offer");
				Assert.Equal("Bonus cash", Player.Program.Find(ResultsPromptPath + "/VideoTitle").GetComponent<Text>().text);

				// The ad is watched to its end: the offer's chest (200 cash) is paid once and the offer is used up.
				PlayerProfile profile = App.Instance.Profile;
				int cash = profile.Resources.Get(ResourceType.SoftCurrency1);
				Advertisement.FinishNextShowForTest();
				Tap(ResultsPromptPath + "/YesButton");
				Frames(5);
				Assert.Equal(cash + 200, profile.Resources.Get(ResourceType.SoftCurrency1));
				Assert.Equal(1L, profile.Stats.Get(StatType.VideoAdsWatched));
				Assert.Null(profile.Videos.ActiveVideoEntry);
				// Another finished ad with no offer open pays nothing.
				Advertisement.FinishNextShowForTest();
				profile.Videos.WatchVideo();
				Assert.Equal(cash + 200, profile.Resources.Get(ResourceType.SoftCurrency1));

				// Back on the menu the timed offer shows; with no ad served the watch ends without a reward and the offer stays.
				BackToMenu();
				RunUntil(() => Active(MainMenuPath + "/VideoNotification") && Player.Program.Find(MainMenuPath + "/VideoNotification").GetComponent<VideoNotification>().ActiveEvent != null, "the menu video offer");
				cash = profile.Resources.Get(ResourceType.SoftCurrency1);
				Tap(MainMenuPath + "/VideoNotification/Button");
				Frames(2);
				Assert.Equal("Free cash!", Player.Program.Find(MenuPromptPath + "/VideoTitle").GetComponent<Text>().text);
				Tap(MenuPromptPath + "/YesButton");
				Frames(5);
				Assert.Equal(cash, profile.Resources.Get(ResourceType.SoftCurrency1));
				Assert.Equal(1L, profile.Stats.Get(StatType.VideoAdsWatched));
				Assert.Equal("video-menu-cash", profile.Videos.ActiveVideoEntry.ActiveEvent);
				Assert.True(Active(MainMenuPath + "/VideoNotification"));
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void AfterAnOfferItsSlotCoolsDownOthersWaitTheGlobalCooldownAndPromptsStopAtTheDailyMaximum() {
			string data = NewData("pangolin-ads-");
			GameServer.Server server = StartServer(Path.Combine(data, "server"));
			try {
				StartSynced(data);
				PlayerAds videos = App.Instance.Profile.Videos;
				App.Instance.Profile.Stats.Add(StatType.GamesPlayed, 1);
				Assert.Equal(PlayerAds.TriggerVideoEventResult.Success, videos.TriggerVideoEvent(VideoEventType.OnMainMenu));
				Advertisement.FinishNextShowForTest();
				Assert.True(videos.WatchVideo());
				Assert.Null(videos.ActiveVideoEntry);

				// The menu slot turns away its next triggers (300 to 600 of them), one less each time.
				int cooldown = videos.VideoEventEntries[VideoEventType.OnMainMenu].Cooldown;
				Assert.InRange(cooldown, 300, 599);
				Assert.Equal(PlayerAds.TriggerVideoEventResult.ERROR_EventOnCooldown, videos.TriggerVideoEvent(VideoEventType.OnMainMenu));
				Assert.Equal(cooldown - 1, videos.VideoEventEntries[VideoEventType.OnMainMenu].Cooldown);
				// The menu offer's 60 s global cooldown holds back the results offer.
				Assert.Equal(PlayerAds.TriggerVideoEventResult.ERROR_OnGlobalCooldown, videos.TriggerVideoEvent(VideoEventType.OnRaceResults));
				// One prompt seen today; at MaxPrompts (3) no offer is made at all.
				Assert.Equal(1L, App.Instance.Profile.Stats.Get(StatType.VideoPromptsSeen, StatScopeType.Day));
				App.Instance.Profile.Stats.Add(StatType.VideoPromptsSeen, 2);
				Assert.Equal(PlayerAds.TriggerVideoEventResult.ERROR_MaxVideosWatched, videos.TriggerVideoEvent(VideoEventType.OnRaceResults));
				App.Instance.Profile.Stats.Add(StatType.VideoPromptsSeen, 1);
				Assert.Equal(PlayerAds.TriggerVideoEventResult.ERROR_MaxVideosWatched, videos.TriggerVideoEvent(VideoEventType.OnRaceResults));
			} finally {
				Stop(server);
			}
		}

		/// <summary>To the main menu (active, whatever the current dialog) with the first sync done, within 30 s; then 30 frames.</summary>
		private static void StartSynced(string data) {
			Start(data, () => Active(MainMenuPath) && Synced(), "the main menu after a sync", seconds: 30, settle: 30);
		}
	}
}
