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
	}
}
