/*
 * Runs the game against a local test server and checks how the client reacts to each operator
 * setting: maintenance, a required client version and a banned account. Each test writes the
 * operator settings into a server folder inside the game's data folder and then starts the server.
 * It runs the Startup flow until a named dialog or connection state appears, and stops the server
 * in finally. Where a test writes a default Operator and keeps running or starts again, it checks
 * how the client recovers once the setting is lifted.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>What the server stand-in's operator sets (DIR/operator.json) and how the game answers it.</summary>
	public class GatewayTests {
		/// <summary>
		/// Unity names an instantiated prefab with the "(Clone)" suffix, so these paths match the
		/// live dialog objects.
		/// </summary>
		private const string MaintenancePath = "RootUI(Clone)/DialogLayer/MaintenanceMode(Clone)";
		private const string SuspendedPath = "RootUI(Clone)/DialogLayer/AccountSuspendedDialog(Clone)";

		[Fact]
		public void MaintenanceShowsItsDialogOverTheMenuUntilALoginAfterItEnds() {
			string data = NewData("pangolin-gateway-");
			string serverData = Path.Combine(data, "server");
			new GameServer.Operator { Maintenance = true }.Write(serverData);
			GameServer.Server server = StartServer(serverData);
			try {
				Start(data, () => Active(MainMenuPath) && Active(MaintenancePath), "the maintenance dialog", settle: 0);
				Assert.True(App.Instance.Profile.IsInMaintenanceMode);
				// The menu comes up during maintenance, but the initial sync does not happen.
				Assert.False(App.Instance.Network.HaveDoneInitialSync);

				// A default Operator lifts maintenance while the game keeps running.
				new GameServer.Operator().Write(serverData);
				// The network task's next try comes at once rather than after its 10 s wait.
				App.Instance.Network.MininumConnectionAttemptWait = TimeSpan.Zero;
				RunUntil(() => Synced() && !Active(MaintenancePath), "the dialog closed after a login");
				Assert.False(App.Instance.Profile.IsInMaintenanceMode);
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void AClientOlderThanTheServerServesLogsInButItsSyncIsRefused() {
			string data = NewData("pangolin-gateway-");
			string serverData = Path.Combine(data, "server");
			new GameServer.Operator { ClientVersion = "1.36" }.Write(serverData);
			GameServer.Server server = StartServer(serverData);
			try {
				// Reaching Connected shows that the login succeeded, so a refused sync shows only
				// as HaveDoneInitialSync staying false.
				Start(data, () => Active(MainMenuPath) && App.Instance.Network.State == NetworkManager.NetworkState.Connected, "a login", settle: 30);
				Assert.True(App.Instance.Network.ConnectionProvider.IsAuthenticated);
				Assert.False(App.Instance.Network.HaveDoneInitialSync);
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void ABannedAccountGetsTheSuspendedDialogAndItsFlagFileUntilASyncIsAnswered() {
			string data = NewData("pangolin-gateway-");
			string serverData = Path.Combine(data, "server");
			string flag = Path.Combine(data, "extra.info");
			// The first account a fresh server stand-in makes.
			new GameServer.Operator { Banned = { "00000001" } }.Write(serverData);
			GameServer.Server server = StartServer(serverData);
			try {
				Start(data, () => Active(MainMenuPath) && Active(SuspendedPath), "the suspended dialog", settle: 0);
				Assert.True(File.Exists(flag));
				Assert.Equal("00000001", App.Instance.Network.ConnectionProvider.Services.Authentication.Clide);
				Assert.False(App.Instance.Network.HaveDoneInitialSync);
				// Stop() with no server ends only the game, so the next Start uses the same data
				// and the same running server.
				Stop();

				new GameServer.Operator().Write(serverData);
				Start(data, () => Active(MainMenuPath) && Synced(), "a sync after the ban is lifted");
				// The flag file written for the ban is gone once a sync is answered.
				Assert.False(File.Exists(flag));
			} finally {
				Stop(server);
			}
		}
	}
}
