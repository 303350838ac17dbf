using System;
using System.Diagnostics;
using System.IO;
using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Pangolin.Tests {
	/// <summary>Video offers on race results and the menu, against the server stand-in (offers need a connection).</summary>
	public class AdsTests {
		private const string MainMenuPath = "RootUI(Clone)/DialogLayer/MainMenu(Clone)";
		private const string HudPath = "RootUI(Clone)/HudLayer/";
		private const string ResultsPromptPath = "RootUI(Clone)/TransitionLayer/VideoAdPrompt(Clone)";
		private const string MenuPromptPath = "RootUI(Clone)/OverlayLayer/VideoAdPrompt(Clone)";

		[Fact]
		public void VideoOffersShowOnResultsAndMenuAndOnlyAFinishedAdPaysTheRewardOnce() {
			string data = NewData();
			GameServer.Server server = GameServer.Server.Start(8000, Path.Combine(data, "server"), line => { });
			try {
				StartOnline(data);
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
				Tap(HudPath + "FinishedHUD(Clone)/Finished");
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
				server.Stop();
				Stop();
			}
		}

		[Fact]
		public void AfterAnOfferItsSlotCoolsDownOthersWaitTheGlobalCooldownAndPromptsStopPastTheDailyMaximum() {
			string data = NewData();
			GameServer.Server server = GameServer.Server.Start(8000, Path.Combine(data, "server"), line => { });
			try {
				StartOnline(data);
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
				// One prompt seen today; past MaxPrompts (3) no offer is made at all.
				Assert.Equal(1L, App.Instance.Profile.Stats.Get(StatType.VideoPromptsSeen, StatScopeType.Day));
				App.Instance.Profile.Stats.Add(StatType.VideoPromptsSeen, 3);
				Assert.Equal(PlayerAds.TriggerVideoEventResult.ERROR_MaxVideosWatched, videos.TriggerVideoEvent(VideoEventType.OnRaceResults));
			} finally {
				server.Stop();
				Stop();
			}
		}

		private static string NewData() {
			string data = Path.Combine(Path.GetTempPath(), "pangolin-ads-" + Guid.NewGuid());
			Directory.CreateDirectory(data);
			return data;
		}

		private static void StartOnline(string data) {
			Application.persistentDataPath = data;
			PlayerPrefs.SetString("environment", "local");
			Player.Program.SetupScenes();
			SceneManager.LoadScene("Startup");
			RunUntil(() => Active(MainMenuPath) && App.Instance.Network.HaveDoneInitialSync && App.Instance.Network.State == NetworkManager.NetworkState.Connected, "the main menu after a sync");
			Frames(30);
		}

		private static bool Active(string path) {
			GameObject go = Player.Program.Find(path);
			return go != null && go.activeInHierarchy;
		}

		private static void Stop() {
			if (App.Instance != null) {
				App.Instance.Restart();
			}
			SceneManager.LoadScene("Blank");
			EngineLoop.RunFrame();
		}

		/// <summary>Frames until the condition holds; replies come from another thread, so the cap is wall-clock time.</summary>
		private static void RunUntil(Func<bool> done, string what) {
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed < TimeSpan.FromSeconds(30)) {
				if (done()) {
					return;
				}
				EngineLoop.RunFrame();
			}
			throw new Xunit.Sdk.XunitException("no " + what + " after 30 s");
		}

		private static void Frames(int n) {
			for (int i = 0; i < n; i++) {
				EngineLoop.RunFrame();
			}
		}

		private static void Tap(string path) {
			GameObject go = Player.Program.Find(path);
			Assert.True(go != null, "nothing at " + path);
			go.GetComponent<Button>().onClick.Invoke();
		}
	}
}
