using System.IO;
using com.torvinex.pangolin.model;
using raksha;
using UnityEngine;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	public class StartupTests {
		private const int FrameCap = 600;

		[Fact]
		public void OfflineFirstRunReachesTheMainMenuAndSavesTheNewPlayer() {
			string data = NewData("pangolin-startup-");
			// The loopback environment with no server stand-in listening: the login fails and the game goes on offline.
			LoadStartup(data);
			GameObject menu = null;
			for (int frame = 0; frame < FrameCap && !(menu != null && menu.activeInHierarchy); frame++) {
				EngineLoop.RunFrame();
				menu = Player.Program.Find(MainMenuPath);
			}

			try {
				Assert.True(menu != null && menu.activeInHierarchy, "main menu not active after " + FrameCap + " frames");
				Assert.IsType<MainMenu>(App.Instance.RootUI.Dialogs.CurrentDialog);
				string saved = data + PlayerProfileUtil.UserProfilePath;
				Assert.True(File.Exists(saved), "no profile saved");
				UserProfileTO profile = ProtoInput.FromBytes<UserProfileTO>(File.ReadAllBytes(saved), null);
				Assert.StartsWith("local-", profile.LocalClide);
				Assert.Equal(App.Instance.Profile.LocalClide, profile.LocalClide);
			} finally {
				// Leaves no App behind for the next test that loads the Startup scene.
				Stop();
			}
		}

		[Fact]
		public void ASaveAtTierZeroLoadsAtTierOneWithItsSavedCountersMovedAlong() {
			string data = NewData("pangolin-tier-");
			try {
				StartOffline(data);
				// An older save at tier 0, its counters kept in step by the game.
				App.Instance.Profile.LeaguePromotion(0);
				UserProfileTO saved = App.Instance.Profile.PopulateToTO();
				UserCounters moved = LoadedCounters(data, saved);
				saved.Counters = null;
				UserCounters rebuilt = LoadedCounters(data, saved);
				Assert.Equal(new[] { rebuilt.accum1, rebuilt.accum2, rebuilt.accum3, rebuilt.accum4, rebuilt.accum5, rebuilt.accum6, rebuilt.accum7 },
					new[] { moved.accum1, moved.accum2, moved.accum3, moved.accum4, moved.accum5, moved.accum6, moved.accum7 });
			} finally {
				Stop();
			}
		}

		/// <summary>The counters of the profile that a start loads from the save written as the main file.</summary>
		private static UserCounters LoadedCounters(string data, UserProfileTO saved) {
			File.WriteAllBytes(data + PlayerProfileUtil.UserProfilePath, saved.ToBytes());
			App.Instance.Restart();
			RunUntil(MenuShown, "the main menu");
			Assert.Equal(1, App.Instance.Profile.LeagueTier);
			return App.Instance.Profile.PopulateToTO().Counters;
		}
	}
}
