/*
 * Drives the main menu's leaderboard, options and notification features, either online against a
 * seeded local test server or offline without one. Seed stores four accounts with known high
 * scores, so the names, ranks, scores and the player's position can be checked exactly. Run takes
 * a game coroutine to its end by pumping frames. Rows and Text read the visible leaderboard rows
 * back out of the UI hierarchy. Online tests stop their server in finally, and offline tests stop
 * only the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.network;
using com.torvinex.pangolin.ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>The main menu's leaderboard, options and notifications, each from the Startup scene.</summary>
	public class MenuJobTests {
		/// <summary>
		/// The leaderboard is found under the main menu, while Options lives on the dialog layer.
		/// </summary>
		private const string LeaderboardPath = MainMenuPath + "/GlobalLeaderboard(Clone)";
		private const string OptionsPath = "RootUI(Clone)/DialogLayer/Options(Clone)";

		// ---- A. Leaderboard

		[Fact]
		public void TheLeaderboardButtonShowsTheServersPlayersBestFirstWithTheirNamesAndScores() {
			string data = NewData("pangolin-leaderboard-");
			Seed(Path.Combine(data, "server"), "me-cinta");
			GameServer.Server server = StartServer(Path.Combine(data, "server"));
			try {
				StartOnline(data, "me-cinta", settle: 0);
				Tap(MainMenuPath + "/LeaderboardButton");
				// Rows fill in only after the reply arrives, so the test waits for at least three
				// instead of reading them at once.
				RunUntil(() => Rows().Count >= 3, "three leaderboard rows");

				List<LeaderboardElement> rows = Rows();
				// Rows orders by RankNumber, so the highest score (Carol, 3000) must come first.
				Assert.Equal(new[] { "Carol", "Bob", "Alice" }, rows.Take(3).Select(r => Text(r, "Name")));
				// Scores are shown with thousands separators, so 3000 reads as "3,000".
				Assert.Equal(new[] { "3,000", "2,000", "1,000" }, rows.Take(3).Select(r => Text(r, "Score")));
				Assert.Equal(new[] { "1", "2", "3" }, rows.Take(3).Select(r => Text(r, "Rank")));
				// Four stored profiles, the player's (score 0) last.
				Assert.Equal(4, App.Instance.GlobalLeaderboard.GetMyPosition());
				Assert.False(Player.Program.Find(LeaderboardPath + "/offlineIndicator").activeSelf);
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void ALeaderboardPageStartsAtItsOffsetAndTheRankComesOnlyWhenAskedFor() {
			string data = NewData("pangolin-leaderboard-page-");
			Seed(Path.Combine(data, "server"), "me-cinta");
			GameServer.Server server = StartServer(Path.Combine(data, "server"));
			try {
				StartOnline(data, "me-cinta", settle: 0);
				// Offset 1 with two entries and the rank requested: skipping Carol leaves Bob and
				// Alice, and MyPosition is 4, because the player has the lowest of four scores.
				var page = new GetLeaderboardCommand(1, 2, true);
				// From offset 0 with room for ten, all four stored profiles come back, and without
				// the rank request MyPosition stays null.
				var noRank = new GetLeaderboardCommand(0, 10, false);
				// Each Fetch is run to its end before the next one starts, so the two results
				// cannot depend on the order of the replies.
				Run(page.Fetch());
				Run(noRank.Fetch());

				Assert.Equal(new[] { "Bob", "Alice" }, page.Players.Select(p => p.PlayerInfo.Name));
				Assert.Equal(new long[] { 2000, 1000 }, page.Players.Select(p => p.Score));
				Assert.Equal(4, page.MyPosition);
				Assert.Equal(4, noRank.Players.Length);
				Assert.Null(noRank.MyPosition);
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void OfflineTheLeaderboardShowsTheOfflineIndicator() {
			StartOffline(NewData("pangolin-leaderboard-offline-"));
			try {
				Tap(MainMenuPath + "/LeaderboardButton");
				// With no server there is no reply to wait for, so a fixed 30 frames lets the
				// dialog reach its offline state.
				Frames(30);
				Assert.True(Player.Program.Find(LeaderboardPath + "/offlineIndicator").activeSelf);
				Assert.False(Player.Program.Find(LeaderboardPath + "/loadingIndicator").activeSelf);
				Assert.Empty(Rows());
			} finally {
				Stop();
			}
		}

		// ---- B. Options

		[Fact]
		public void OptionsStoreTheSoundTogglesAndARecoveryCodeMovesThisDeviceToItsAccount() {
			string data = NewData("pangolin-options-");
			// Only Me's account is kept, because its Clide and RecoveryCode are what the device
			// should end up with.
			GameServer.Account old = Seed(Path.Combine(data, "server"), "old-cinta").First(a => a.Username == "Me");
			GameServer.Server server = StartServer(Path.Combine(data, "server"));
			try {
				StartOnline(data, settle: 0);
				// The device first logs in as a new account of its own, so the recovery has an
				// account to move away from.
				Assert.NotEqual(old.Clide, App.Instance.Profile.ServerClide);
				Tap(MainMenuPath + "/OptionsButton");
				Frames(5);
				OptionsDialog options = Player.Program.Find(OptionsPath).GetComponent<OptionsDialog>();
				Assert.True(options.MusicToggle.isOn);

				Tap(OptionsPath + "/MusicToggle");
				Tap(OptionsPath + "/SoundToggle");
				// Each toggle tap is stored at once in the player prefs, before the dialog closes.
				Assert.False(PlayerPrefKeys.MusicEnabledValue);
				Assert.False(PlayerPrefKeys.SoundEnabledValue);

				// Lower case is sent upper case; the confirm dialog's button starts the recovery.
				TypeText(OptionsPath + "/RecoveryCodeInput", old.RecoveryCode.ToLowerInvariant());
				RunUntil(() => Player.Program.Find("RootUI(Clone)/DialogLayer/RecoveryCodeConfirm(Clone)") != null, "the recovery confirm dialog");
				Tap("RootUI(Clone)/DialogLayer/RecoveryCodeConfirm(Clone)/textButton/button");

				// The null checks let this condition be polled through the restart that the
				// recovery triggers.
				RunUntil(() => App.Instance != null && App.Instance.Network != null && App.Instance.Network.HaveDoneInitialSync
					&& App.Instance.Network.ConnectionProvider.Services.Authentication.Clide == old.Clide, "a restart logged in as the recovered account");
				// The dialog captured before the restart still shows the success text.
				Assert.Equal("Recovery success.", options.RecoveryCodeOutput.text);
				// The music setting stored earlier survives the move to the recovered account.
				Assert.False(PlayerPrefKeys.MusicEnabledValue);
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void SoundOffSilencesTheSoundEffectsButNotTheMusic() {
			string data = NewData("pangolin-sound-");
			try {
				StartOffline(data);
				Tap(MainMenuPath + "/OptionsButton");
				Frames(5);
				Tap(OptionsPath + "/SoundToggle");

				// The radio's next track plays its static (an effect) and the track (music).
				TextWriter console = Console.Out;
				// Sound calls are written to the console, so capturing Console.Out shows which
				// sounds were played.
				var log = new StringWriter();
				Console.SetOut(log);
				try {
					App.Instance.RadioManager.NextTrack();
				} finally {
					// Console.Out is restored in finally, so a throwing NextTrack cannot leave
					// later output going into the log.
					Console.SetOut(console);
				}
				Assert.Contains("Sound: music", log.ToString());
				Assert.DoesNotContain("Sound: play", log.ToString());
			} finally {
				Stop();
			}
		}

		[Fact]
		public void AnUnknownRecoveryCodeSaysRecoveryFailedAndKeepsTheAccount() {
			string data = NewData("pangolin-options-bad-");
			GameServer.Server server = StartServer(Path.Combine(data, "server"));
			try {
				StartOnline(data, settle: 0);
				string clide = App.Instance.Profile.ServerClide;
				Tap(MainMenuPath + "/OptionsButton");
				Frames(5);
				OptionsDialog options = Player.Program.Find(OptionsPath).GetComponent<OptionsDialog>();

				TypeText(OptionsPath + "/RecoveryCodeInput", "NOSUCHCODE");
				RunUntil(() => Player.Program.Find("RootUI(Clone)/DialogLayer/RecoveryCodeConfirm(Clone)") != null, "the recovery confirm dialog");
				Tap("RootUI(Clone)/DialogLayer/RecoveryCodeConfirm(Clone)/textButton/button");
				// The answer arrives later, so the test waits for the text instead of reading it
				// at once.
				RunUntil(() => options.RecoveryCodeOutput.text == "Recovery failed.", "the failure text");

				// Failure is shown in red.
				Assert.Equal(Color.red, options.RecoveryCodeOutput.color);
				Frames(30);
				// The same dialog instance is still there after 30 frames, so a failed recovery
				// neither restarts the game nor rebuilds the dialog.
				Assert.Same(options, Player.Program.Find(OptionsPath).GetComponent<OptionsDialog>());
				// An unchanged ServerClide shows that the device stays on its own account.
				Assert.Equal(clide, App.Instance.Profile.ServerClide);
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void OfflineEachRecoveryTrySaysItCannotConnect() {
			// No server is started, so every recovery try fails to connect.
			StartPastOnboarding(NewData("pangolin-options-offline-"));
			try {
				Tap(MainMenuPath + "/OptionsButton");
				Frames(5);
				OptionsDialog options = Player.Program.Find(OptionsPath).GetComponent<OptionsDialog>();
				// Two rounds check that a try made after dismissing the error behaves like the
				// first one.
				for (int i = 0; i < 2; i++) {
					TypeText(OptionsPath + "/RecoveryCodeInput", "ANYCODE" + i);
					RunUntil(() => Player.Program.Find("RootUI(Clone)/DialogLayer/RecoveryCodeConfirm(Clone)") != null, "the recovery confirm dialog");
					Tap("RootUI(Clone)/DialogLayer/RecoveryCodeConfirm(Clone)/textButton/button");
					RunUntil(() => options.RecoveryCodeOutput.text == "Recovery failed." && Active("RootUI(Clone)/DialogLayer/BasicDialog(Clone)"), "the failure");
					Assert.Equal("Cannot connect to server.", TextAt("RootUI(Clone)/DialogLayer/BasicDialog(Clone)/message"));
					// Tapping the background dismisses the error dialog, and the 60 frames let it
					// close before the next code is typed.
					Tap("RootUI(Clone)/DialogLayer/BasicDialog(Clone)/background");
					Frames(60);
				}
			} finally {
				Stop();
			}
		}

		// ---- C. Notifications

		[Fact]
		public void FromTheMenuTheConfiguredNotificationsAreScheduledWithTheirTimesTextsAndIcons() {
			StartOffline(NewData("pangolin-notifications-"));
			try {
				// Spending one key leaves the keys below full, which is what makes a keys-full
				// notification get scheduled.
				Assert.True(App.Instance.Profile.Resources.SpendKey());
				// Notifications may already be scheduled from startup, so only ids absent from
				// this snapshot are examined.
				List<int> before = LocalNotification.Scheduled.Keys.ToList();
				DateTime now = DateTime.UtcNow;
				Run(PangolinNotifications.RescheduleAll());

				// Ordering by Due puts the 600 s recharge ahead of the one-day come-back
				// notification.
				var added = LocalNotification.Scheduled.Where(n => !before.Contains(n.Key)).Select(n => n.Value).OrderBy(n => n.Due).ToList();
				Assert.Equal(new[] { "notif-keys-full", "notif-come-back" }, added.Select(n => n.Tag));
				Assert.Equal("Keys recharged", added[0].Title);
				Assert.Equal("Your keys are full. Time to race!", added[0].Message);
				// One key recharges in KeyRechargeSeconds (600); the constant one is a day away.
				Assert.InRange((added[0].Due - now).TotalSeconds, 590, 610);
				// 86400 s is one day, with the same ±10 s margin.
				Assert.InRange((added[1].Due - now).TotalSeconds, 86390, 86410);
				Assert.All(added, n => Assert.Equal("notif_icon", n.SmallIcon));
				Assert.All(added, n => Assert.Equal("notif_icon", n.BigIcon));
			} finally {
				Stop();
			}
		}

		[Fact]
		public void ReschedulingReplacesTheEarlierSetAndFullKeysScheduleNoRechargeNotification() {
			StartOffline(NewData("pangolin-notifications-again-"));
			try {
				// From a fresh start the keys are full, so only the come-back notification is
				// added.
				List<int> before = LocalNotification.Scheduled.Keys.ToList();
				Run(PangolinNotifications.RescheduleAll());
				var first = LocalNotification.Scheduled.Keys.Except(before).ToList();
				Assert.Equal(new[] { "notif-come-back" }, first.Select(id => LocalNotification.Scheduled[id].Tag));

				App.Instance.Profile.Resources.SpendKey();
				Run(PangolinNotifications.RescheduleAll());
				var second = LocalNotification.Scheduled.Keys.Except(before).ToList();
				// Exactly two ids beyond the snapshot means the first set's id was removed, not
				// kept next to the new ones.
				Assert.Equal(2, second.Count);
				// The new ids share none with the first set, so rescheduling replaced the set
				// instead of keeping it.
				Assert.Empty(first.Intersect(second));
			} finally {
				Stop();
			}
		}

		// ---- helpers

		/// <summary>
		/// Three players with the profiles their games sent (high scores 1000, 2000, 3000), and the player's own account
		/// (score 0) under cinta.
		/// </summary>
		private static List<GameServer.Account> Seed(string serverData, string cinta) {
			// Seed runs before StartServer in each test, and Save writes all four accounts to the
			// server folder at once.
			var accounts = new GameServer.Accounts(serverData);
			var seeded = new List<GameServer.Account>();
			// Only Me is created with the caller's cinta; the other three pass null.
			foreach (var (name, score, c) in new[] { ("Alice", 1000L, (string)null), ("Bob", 2000L, null), ("Carol", 3000L, null), ("Me", 0L, cinta) }) {
				GameServer.Account account = accounts.Create(c, name);
				var profile = new UserProfileTO {
					ServerClide = account.Clide,
					Name = name,
					Stats = new[] { new StatEntryTO { Stat = StatType.HighScore, Amount = score } },
					Resources = new[] { new Resource { type = ResourceType.Level, amount = 3 } },
				};
				// The profile is stored as a Base64 string of the serialized UserProfileTO, with
				// Stats giving the high score that the leaderboard ranks by.
				account.Profile = Convert.ToBase64String(profile.ToBytes());
				seeded.Add(account);
			}
			accounts.Save();
			return seeded;
		}

		/// <summary>
		/// The coroutine runs on App.Instance, and frames are pumped until Wrap reports completion.
		/// </summary>
		private static void Run(IEnumerator routine) {
			bool finished = false;
			App.Instance.StartCoroutine(Wrap(routine, () => finished = true));
			RunUntil(() => finished, "end of the coroutine");
		}

		private static IEnumerator Wrap(IEnumerator routine, Action done) {
			// done is reached only after the yield on the routine returns, so finished flips once
			// the nested routine has ended.
			yield return routine;
			done();
		}

		private static List<LeaderboardElement> Rows() {
			// Rows returns an empty list while the content object is absent, so waits can poll
			// before the leaderboard exists; inactive rows are skipped.
			GameObject content = Player.Program.Find(LeaderboardPath + "/leaderboardContent");
			return content == null ? new List<LeaderboardElement>() : content.GetComponentsInChildren<LeaderboardElement>().Where(e => e.gameObject.activeSelf).OrderBy(e => e.RankNumber).ToList();
		}

		private static string Text(LeaderboardElement row, string child) {
			return row.transform.Find(child).GetComponent<Text>().text;
		}
	}
}
