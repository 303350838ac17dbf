using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Pangolin.Tests {
	public class NetworkTests {
		private const string MainMenuPath = "RootUI(Clone)/DialogLayer/MainMenu(Clone)";

		[Fact]
		public void StartupLogsInToTheServerStandInSyncsAndLogsInAgainAsTheSamePlayer() {
			string data = Path.Combine(Path.GetTempPath(), "pangolin-online-" + Guid.NewGuid());
			Directory.CreateDirectory(data);
			Application.persistentDataPath = data;
			PlayerPrefs.SetString("environment", "local");
			GameServer.Server server = GameServer.Server.Start(8000, Path.Combine(data, "server"), line => { });

			try {
				Player.Program.SetupScenes();
				SceneManager.LoadScene("Startup");
				string clide = RunUntilSynced();
				Assert.False(string.IsNullOrEmpty(clide));
				Assert.Equal(clide, App.Instance.Profile.ServerClide);

				// A second start on the same data sends the stored cinta and gets the same account.
				App.Instance.Restart();
				Assert.Equal(clide, RunUntilSynced());
			} finally {
				server.Stop();
				if (App.Instance != null) {
					App.Instance.Restart();
				}
				SceneManager.LoadScene("Blank");
				EngineLoop.RunFrame();
			}
		}

		/// <summary>Runs frames until the main menu shows and the first sync is done; the server's clide.</summary>
		private static string RunUntilSynced() {
			// Replies come from another thread, so the cap is wall-clock time rather than frames.
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed < TimeSpan.FromSeconds(20)) {
				EngineLoop.RunFrame();
				GameObject menu = Player.Program.Find(MainMenuPath);
				App app = App.Instance;
				if (menu != null && menu.activeInHierarchy && app != null && app.Network != null && app.Network.HaveDoneInitialSync
					&& app.Network.State == NetworkManager.NetworkState.Connected) {
					return app.Network.ConnectionProvider.Services.Authentication.Clide;
				}
			}
			throw new Xunit.Sdk.XunitException("no main menu with a completed sync after 20 s");
		}

		[Fact]
		public void AQueuedProfileSaveIsReloadedFromTheTransactionLogAsItsOwnCommand() {
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "pangolin-transactions-" + Guid.NewGuid());
			var cmd = new UpdateProfileAuditCommand();
			cmd.SetCurrentConfig();
			cmd.SetProfile(new UserProfileTO { Name = "Stored Player" });
			new NetworkTransactionLog().StoreItem(cmd);

			var loaded = new NetworkTransactionLog().LoadLog();

			var reloaded = Assert.IsType<UpdateProfileAuditCommand>(Assert.Single(loaded));
			Assert.Equal(cmd.GameConfigVersion, reloaded.GameConfigVersion);
			var request = raksha.ProtoItem.FromBytes<UpdateProfileAuditReq>(reloaded.WriteRequest());
			Assert.Equal("Stored Player", request.userProfile.Name);
		}
	}
}
