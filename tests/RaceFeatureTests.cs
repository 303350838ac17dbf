using System.IO;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using UnityEngine;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>What a race holds once the config's flags are on (from the second race): bosses, the league boss, rivals, transformations.</summary>
	public class RaceFeatureTests {
		/// <summary>From the menu with one race already counted (the flags' requirement), the play button; the runner once playing.</summary>
		private static GameSessionModel StartSecondRace() {
			App.Instance.Profile.Stats.Add(StatType.GamesPlayed);
			return StartRace();
		}

		[Fact]
		public void TheZoneBossComesOnceTheBossDistanceIsDrivenAndItsDefeatReopensTheRoad() {
			string data = NewData("pangolin-boss-");
			try {
				StartOffline(data, settle: 30);
				GameSessionModel session = StartSecondRace();
				// The transformation, which comes first and holds the boss back, is put away as it shows.
				session.OnTransformationSpawned.AddListener(v => v.Health.Kill(new DamageSource()));
				VehicleModel boss = null;
				session.OnBossSpawned.AddListener(v => boss = v);
				bool defeated = false;
				session.OnBossDefeated.AddListener(v => defeated = true);
				RunUntil(() => boss != null, "a boss", 10);
				Assert.Equal("boss-truck", boss.Template.id);
				Assert.False(session.IsLeaguePromotionBoss);
				Assert.True(Active(HudPath + "BossOverlay(Clone)"), "no boss overlay");
				Assert.True(session.DistanceTravelled >= App.Instance.Profile.Stats.Get(StatType.DistanceToBoss));
				// No enemy joins the boss on the road.
				Assert.Equal(1, session.ActiveEnemies);
				boss.Health.Kill(new DamageSource());
				RunUntil(() => defeated, "the boss defeated", 5);
				Assert.Null(session.BossVehicle);
				Assert.Equal(1, session.BossSpawnCount);
			} finally {
				Stop();
			}
		}

		[Fact]
		public void DefeatingTheLeagueBossPromotesThePlayerThroughTheServerOnTheNextSync() {
			string serverData = NewData("pangolin-boss-server-");
			string data = NewData("pangolin-boss-");
			GameServer.Server server = null;
			try {
				new GameServer.Operator { LeagueBossScore = 1 }.Write(serverData);
				server = StartServer(serverData);
				StartOnline(data, settle: 30);
				RunUntil(() => App.Instance.Network.LeagueRoom.BossScoreToBeat == 1, "the room's boss");
				GameSessionModel session = StartRace();
				RunUntil(() => session.BossVehicle != null, "the league boss", 15);
				Assert.True(session.IsLeaguePromotionBoss);
				Assert.Equal("league-boss-1", session.BossVehicle.Template.id);
				Assert.True(Active(HudPath + "LeagueBossOverlay(Clone)"), "no league boss overlay");
				session.BossVehicle.Health.Kill(new DamageSource());
				RunUntil(() => session.LeaguePromotionBossDefeated, "the league boss defeated", 5);
				Assert.True(App.Instance.Profile.LeagueBossKilled);
				// The stage clear ends the race, with the car still alive.
				Assert.True(RunUntil(HudPath + "StageClearedHUD(Clone)", 10), "no stage clear");
				Assert.True(RunUntil(HudPath + "FinishedHUD(Clone)", 900), "no results");
				Assert.True(session.PlayerVehicle.Health.IsAlive);
				BackToMenu();
				Assert.True(RunUntil(MainMenuPath, 300), "menu not back");
				Frames(30);

				// The next start syncs, asks for the promotion and gets tier 2 with tier 1's reward.
				App.Instance.Restart();
				int promoted = 0;
				StartOnline(data, settle: 2);
				App.Instance.ProfileUtil.CurrentProfileBus.AddListener<LeaguePromotionEvent>(e => promoted = e.League, null);
				RunUntil(() => App.Instance.Profile.LeagueTier == 2, "the promotion");
				Assert.False(App.Instance.Profile.LeagueBossKilled);
				Assert.Equal(1L, App.Instance.Profile.Stats.Get(StatType.LeaguePromotions));
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void TheRoomsTopPlayerPassedDrivesOntoTheRoadAsARivalWithItsOverlay() {
			string data = NewData("pangolin-rival-");
			try {
				StartOffline(data, settle: 30);
				// A room as the server sends it: its top player, passed once the race has driven past the rivals' minimum distance.
				App.Instance.Network.RecievedLeagueRoom(new com.torvinex.pangolin.model.LeagueRoomTO {
					Entries = new[] {
						new com.torvinex.pangolin.model.LeagueRoomEntryTO { Clide = "00000098", Score = 2000, PlayerInfo = new com.torvinex.pangolin.model.PlayerInfoTO { Name = "Rival", Level = 1 } },
					},
				});
				GameSessionModel session = StartSecondRace();
				LeagueRoomEntryModel rival = null;
				session.AIVehicleSpawnStrategy.OnRivalSpawned.AddListener((lane, entry) => rival = entry);
				// The zone boss, which comes first and holds rivals back, is put away as it shows.
				RunUntil(() => {
					if (session.BossVehicle != null && session.BossVehicle.Health.IsAlive) {
						session.BossVehicle.Health.Kill(new DamageSource());
					}
					return rival != null || !session.PlayerVehicle.Health.IsAlive;
				}, "a rival or the end", 30);
				Assert.NotNull(rival);
				Assert.Equal("Rival", rival.Name);
				Assert.Contains(session.Vehicles, v => v.Template.id == "rival-car");
				Assert.True(Active(HudPath + "RivalAppearsOverlay(Clone)"), "no rival overlay");
			} finally {
				Stop();
			}
		}

		[Fact]
		public void TheTransformationComesOnceItsDistanceIsDrivenAndTheCarComesBackAfterIt() {
			string data = NewData("pangolin-transform-");
			try {
				StartOffline(data, settle: 30);
				GameSessionModel session = StartSecondRace();
				VehicleModel transformation = null;
				session.OnTransformationSpawned.AddListener(v => transformation = v);
				RunUntil(() => transformation != null, "a transformation", 10);
				Assert.True(session.DistanceTravelled >= App.Instance.Profile.Stats.Get(StatType.DistanceToTransformation));
				Assert.NotNull(GameConfigHandler.Instance.Data.GetTransformationVehicleDatabaseById(transformation.Template.id));
				Assert.Same(transformation, session.ActiveVehicle);
				Assert.False(session.PlayerVehicle.IsActive);
				Assert.Equal(1L, App.Instance.Profile.Stats.Get(StatType.PickupTransformation, StatScopeType.Race));
				Assert.True(Active(HudPath + "TransformationOverlay(Clone)"), "no transformation overlay");
				transformation.Health.Kill(new DamageSource());
				RunUntil(() => session.TransformationVehicle == null, "the transformation gone", 5);
				Assert.Same(session.PlayerVehicle, session.ActiveVehicle);
				Assert.True(Active(HudPath + "TransformationEndOverlay(Clone)"), "no transformation end overlay");
			} finally {
				Stop();
			}
		}
	}
}
