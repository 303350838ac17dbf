/*
 * Plays whole races from the main menu in the offline loopback setup. The local StartRace taps
 * play, holds the touch and returns the scene's GameRunner, and each test then runs frames until
 * HUD paths appear. The tests cover a race run to its death and results with the profile saved to
 * disk, a double tap on play spending one key, the death event reaching the analytics record file,
 * and a paid continue.
 */
using System.IO;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using raksha;
using UnityEngine;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	public class RaceTests {
		/// <summary>Offline to the menu, then the play button; returns the running race's runner once the start HUD shows.</summary>
		private static GameRunner StartRace(string data) {
			// The loopback environment, as in the startup test: with no server stand-in listening the game goes on offline.
			LoadStartup(data);
			Assert.True(RunUntil(MainMenuPath, 900), "no main menu");
			Frames(30);
			Tap(MainMenuPath + "/PlayButton");
			Assert.True(RunUntil(HudPath + "StartingHUD(Clone)", 600), "no start HUD");
			// The touch stays held down from here on, so the car keeps to its lane with no
			// steering.
			Input.SetTouch(true);
			return UnityEngine.Object.FindObjectOfType<GameRunner>();
		}

		[Fact]
		public void ARaceFromTheMenuEndsInResultsAndReturnsToTheMenuWithItsStatsSaved() {
			string data = NewData("pangolin-race-");
			try {
				GameRunner runner = StartRace(data);
				GameSessionModel session = runner.GameSession;
				// The touch held still, the car stays in its lane until obstacles and enemy shots have taken its health.
				Assert.True(RunUntil(HudPath + "ContinueHUD(Clone)", 10000), "no continue offer");
				Assert.False(session.PlayerVehicle.Health.IsAlive);
				Assert.True(session.DistanceTravelled > 0f);
				// Declining: the 5 s countdown runs out.
				Assert.True(RunUntil(HudPath + "FinishedHUD(Clone)", 400), "no results");
				// The last panel shows the race's score and the best score.
				Assert.True(RunUntil(HudPath + "FinishedHUD(Clone)/Blocker", 1200), "results not done");
				// The data folder is new, so this race's score is also the best score, and both
				// panels show it with thousands separators.
				Assert.Equal(StringUtils.AddCommasToLong(session.TotalScore), TextAt(HudPath + "FinishedHUD(Clone)/ScoreResults/Score"));
				Assert.Equal(StringUtils.AddCommasToLong(session.TotalScore), TextAt(HudPath + "FinishedHUD(Clone)/ScoreResults/BestScore"));
				BackToMenu();
				Frames(10);
				Assert.True(RunUntil(MainMenuPath, 300), "menu not back");
				Assert.Null(Player.Program.Find(HudPath + "FinishedHUD(Clone)"));
				// The race's overlays went with it.
				Assert.Null(Player.Program.Find(HudPath + "MissionCompleteOverlay(Clone)"));

				// The profile is read from the file on disk, so the checks cover what was saved
				// and not only the profile in memory.
				UserProfileTO saved = ProtoInput.FromBytes<UserProfileTO>(File.ReadAllBytes(data + PlayerProfileUtil.UserProfilePath), null);
				Assert.Equal(1L, App.Instance.Profile.Stats.Get(StatType.GamesPlayed, StatScopeType.Global));
				Assert.Equal(session.TotalScore, App.Instance.Profile.Stats.Get(StatType.HighScore, StatScopeType.Global));
				Assert.True(session.TotalScore > 0);
				Assert.Contains(saved.Stats, s => s.Stat == StatType.GamesPlayed && s.Amount == 1);
			} finally {
				Stop();
			}
		}

		[Fact]
		public void ADoubleTapOnPlayStartsOneRaceForOneKey() {
			string data = NewData("pangolin-race-");
			try {
				LoadStartup(data);
				Assert.True(RunUntil(MainMenuPath, 900), "no main menu");
				Frames(30);
				// Keys are counted before the taps: with 3 held, exactly 2 must remain once the
				// start HUD shows, however many taps landed.
				int keys = App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency2);
				Tap(MainMenuPath + "/PlayButton");
				Tap(MainMenuPath + "/PlayButton");
				Assert.True(RunUntil(HudPath + "StartingHUD(Clone)", 600), "no start HUD");
				Assert.Equal(keys - 1, App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency2));
			} finally {
				Stop();
			}
		}

		[Fact]
		public void TheDeathOfThePlayersCarReachesTheAnalyticsLoggerWithTheRaceId() {
			string data = NewData("pangolin-race-");
			try {
				GameSessionModel session = StartRace(data).GameSession;
				// Runs up to 120 frames waiting for the Playing state, so the kill lands in a race
				// that is playing.
				for (int i = 0; i < 120 && session.State != GameSessionModel.GameState.Playing; i++) {
					EngineLoop.RunFrame();
				}
				session.PlayerVehicle.Health.Kill(new DamageSource());
				Assert.True(RunUntil(HudPath + "ContinueHUD(Clone)", 120), "death gives no continue offer");
				string[] events = File.ReadAllLines(Path.Combine(data, TorviNex.Analytics.KinesisFirehoseAnalyticsLogger.RecordFileName));
				// The comma after the id keeps a longer id that begins with the same characters
				// from matching.
				Assert.Contains(events, e => e.StartsWith("race.death ") && e.Contains("attributes:race_id=" + session.RaceID + ","));
			} finally {
				Stop();
			}
		}

		[Fact]
		public void ContinuingChargesTheCostAndPutsThePlayerBackOnTheRoad() {
			string data = NewData("pangolin-race-");
			try {
				GameRunner runner = StartRace(data);
				GameSessionModel session = runner.GameSession;
				for (int i = 0; i < 120 && session.State != GameSessionModel.GameState.Playing; i++) {
					EngineLoop.RunFrame();
				}
				session.PlayerVehicle.Health.Kill(new DamageSource());
				Assert.True(RunUntil(HudPath + "ContinueHUD(Clone)", 120), "death gives no continue offer");
				Assert.Equal(GameSessionModel.GameState.Continue, session.State);

				// Premium currency and the current cost are read before continuing, so the charge
				// can be checked as their difference.
				int premium = session.Player.Resources.Get(ResourceType.PremiumCurrency);
				Resource cost = session.GetCurrentContinueCost();
				Assert.Equal(GameSessionModel.ContinueRaceResult.Success, session.ContinueRace(OpTypes.Real));
				Assert.Equal(premium - cost.amount, session.Player.Resources.Get(ResourceType.PremiumCurrency));
				Assert.Equal(GameSessionModel.GameState.Playing, session.State);
				// Continuing restores the car to full health and puts it back among the session's
				// vehicles.
				Assert.Equal(session.PlayerVehicle.Health.MaxHealth, session.PlayerVehicle.Health.CurrentHealth);
				Assert.Contains(session.PlayerVehicle, session.Vehicles);
				// The second continue costs twice the first.
				Assert.Equal(cost.amount * 2, session.GetCurrentContinueCost().amount);
			} finally {
				Stop();
			}
		}
	}
}
