using System.IO;
using com.torvinex.pangolin.config;
using UnityEngine;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>Config updates from the server stand-in's content service (DIR/cms/TYPE@VERSION.bytes).</summary>
	public class CmsTests {
		[Fact]
		public void ANewerGameConfigIsAppliedOnTheWayBackToTheMenuAndLoadedFromItsCacheOnTheNextStart() {
			string data = NewData("pangolin-cms-");
			string serverData = Path.Combine(data, "server");
			// Version "2" is published before the server starts, so the first sync finds a config
			// newer than the baked "1".
			GameServer.Cms.Publish(serverData, "GameConfig", "2");
			GameServer.Server server = StartServer(serverData);
			try {
				StartOnline(data, settle: 0);
				// The fetched config waits as one pending loader and is not used yet, so the
				// handler still reports "1".
				RunUntil(() => App.Instance.PendingConfigLoaders.Count == 1, "the new config fetched");
				Assert.Equal("1", GameConfigHandler.Instance.Version);

				// A race to its end: the way back to the menu applies the pending loaders.
				Frames(30);
				Tap(MainMenuPath + "/PlayButton");
				Assert.True(RunUntil(HudPath + "StartingHUD(Clone)", 600), "no start HUD");
				Input.SetTouch(true);
				GameSessionModel session = Object.FindObjectOfType<GameRunner>().GameSession;
				RunUntil(() => session.State == GameSessionModel.GameState.Playing, "the race under way");
				session.PlayerVehicle.Health.Kill(new DamageSource());
				Assert.True(RunUntil(HudPath + "FinishedHUD(Clone)", 600), "no results");
				BackToMenu();
				Assert.True(RunUntil(MainMenuPath, 300), "menu not back");
				Assert.Equal("2", GameConfigHandler.Instance.Version);
				Assert.True(File.Exists(Path.Combine(data, "GameConfig.bytes")));
				Stop();

				// A new process makes the handler again, from the cache file.
				GameConfigHandler.Instance = null;
				StartOnline(data);
				Assert.Equal("2", GameConfigHandler.Instance.Version);
				Assert.Empty(App.Instance.PendingConfigLoaders);
			} finally {
				Stop(server);
				// This is reset even on failure, so later tests in the same process do not pick up
				// this test's version-"2" handler.
				GameConfigHandler.Instance = null;
			}
		}

		[Fact]
		public void AConfigNotMadeForThisAppVersionIsNeitherCachedNorUsed() {
			string dir = NewData("pangolin-cms-");
			// The handler's cache path is looked up under this test's own folder.
			Application.persistentDataPath = dir;
			string json = Path.Combine(dir, "GameConfig.json");
			// Raising minimumClientVersion to "1.36" makes the config ask for a newer app than
			// this one.
			File.WriteAllText(json, File.ReadAllText(Path.Combine(Resources.Root, "config", "GameConfig.json")).Replace("\"minimumClientVersion\": \"1.0\"", "\"minimumClientVersion\": \"1.36\""));
			byte[] bytes = File.ReadAllBytes(GameServer.Cms.Publish(dir, "GameConfig", "3", json));
			var handler = new GameConfigHandler(raksha.RakshaItem.DefaultRoot, FastlaneBakedConfigRoot.BakedRoot);
			var info = new ConfigLoader.Info { type = handler.Name, version = "3" };

			// Apply runs directly on the published bytes, without the server or a race.
			new ConfigLoader(handler, info, info, bytes).Apply();

			Assert.Equal("1", handler.Version);
			Assert.False(File.Exists(handler.GetCachePath()));
		}

		[Fact]
		public void ALanguageConfigNotMadeForThisAppVersionIsNeitherCachedNorUsed() {
			string dir = NewData("pangolin-cms-lang-");
			Application.persistentDataPath = dir;
			string json = Path.Combine(dir, "LangConfig.json");
			// Lowering maximumClientVersion to "1.0" puts this app above the config's range.
			File.WriteAllText(json, File.ReadAllText(Path.Combine(Resources.Root, "config", "LangConfig.json")).Replace("\"maximumClientVersion\": \"99.0\"", "\"maximumClientVersion\": \"1.0\""));
			byte[] bytes = File.ReadAllBytes(GameServer.Cms.Publish(dir, "LangConfig", "3", json));
			var handler = new LangConfigHandler(raksha.RakshaItem.DefaultRoot, FastlaneBakedConfigRoot.BakedRoot);
			var info = new ConfigLoader.Info { type = handler.Name, version = "3" };

			new ConfigLoader(handler, info, info, bytes).Apply();

			Assert.Equal("1", handler.Version);
			Assert.False(File.Exists(handler.GetCachePath()));
		}
	}
}
