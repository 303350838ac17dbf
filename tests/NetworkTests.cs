/*
 * Covers the client's login and sync against a local test server, and the on-disk log of queued
 * network requests. The first test starts the game on a fresh data folder and waits for the menu
 * and the first sync. It then restarts to check that the same account comes back. The other two
 * tests point persistentDataPath at a fresh temporary folder and store UpdateProfileAuditCommand
 * requests through one NetworkTransactionLog. They read them back through a new log instance, so
 * only what reached disk is seen.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.model;
using UnityEngine;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	public class NetworkTests {
		[Fact]
		public void StartupLogsInToTheServerStandInSyncsAndLogsInAgainAsTheSamePlayer() {
			string data = NewData("pangolin-online-");
			GameServer.Server server = StartServer(Path.Combine(data, "server"));

			try {
				LoadStartup(data);
				string clide = RunUntilSynced();
				Assert.False(string.IsNullOrEmpty(clide));
				// The Clide from authentication is also stored in the profile as ServerClide.
				Assert.Equal(clide, App.Instance.Profile.ServerClide);

				// A second start on the same data sends the stored cinta and gets the same account.
				App.Instance.Restart();
				// The restart uses the same data, so an equal Clide shows that the stored account
				// was reused rather than a new one created.
				Assert.Equal(clide, RunUntilSynced());
			} finally {
				Stop(server);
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
				// All five conditions must hold in the same frame; App and Network are
				// null-checked because early frames may run before they exist.
				if (menu != null && menu.activeInHierarchy && app != null && app.Network != null && app.Network.HaveDoneInitialSync
					&& app.Network.State == NetworkManager.NetworkState.Connected) {
					return app.Network.ConnectionProvider.Services.Authentication.Clide;
				}
			}
			throw new Xunit.Sdk.XunitException("no main menu with a completed sync after 20 s");
		}

		[Fact]
		public void AQueuedProfileSaveIsReloadedFromTheTransactionLogAsItsOwnCommand() {
			// A new Guid folder per test keeps transactions stored by other tests out of this log.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "pangolin-transactions-" + Guid.NewGuid());
			var cmd = new UpdateProfileAuditCommand();
			cmd.SetCurrentConfig();
			cmd.SetProfile(new UserProfileTO { Name = "Stored Player" });
			new NetworkTransactionLog().StoreItem(cmd);

			var loaded = new NetworkTransactionLog().LoadLog();

			// Assert.Single plus IsType checks that the stored entry comes back as an
			// UpdateProfileAuditCommand, with nothing else in the log.
			var reloaded = Assert.IsType<UpdateProfileAuditCommand>(Assert.Single(loaded));
			Assert.Equal(cmd.GameConfigVersion, reloaded.GameConfigVersion);
			// Decoding WriteRequest shows that the profile inside the reloaded command survived
			// storage.
			var request = raksha.ProtoItem.FromBytes<UpdateProfileAuditReq>(reloaded.WriteRequest());
			Assert.Equal("Stored Player", request.userProfile.Name);
		}

		[Fact]
		public void WithTheIdCounterFileLostANewRequestDoesNotOverwriteTheSurvivingOne() {
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "pangolin-transactions-" + Guid.NewGuid());
			var first = new UpdateProfileAuditCommand();
			first.SetCurrentConfig();
			first.SetProfile(new UserProfileTO { Name = "First" });
			new NetworkTransactionLog().StoreItem(first);
			// A short counter file reads as 0, the id the surviving request already has.
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "network-transactions", "persistentId"), new byte[0]);
			var log = new NetworkTransactionLog();
			// The surviving request still loads after the counter file is emptied.
			Assert.Single(log.LoadLog());
			var second = new UpdateProfileAuditCommand();
			second.SetCurrentConfig();
			second.SetProfile(new UserProfileTO { Name = "Second" });
			log.StoreItem(second);

			var names = new NetworkTransactionLog().LoadLog()
				.Select(r => raksha.ProtoItem.FromBytes<UpdateProfileAuditReq>(((UpdateProfileAuditCommand) r).WriteRequest()).userProfile.Name);
			// Both names come back in storage order, so the second request got its own entry
			// rather than replacing the first.
			Assert.Equal(new[] { "First", "Second" }, names.ToArray());
		}
	}
}
