using System;
using System.IO;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	public class MissionEventTests {
		private const string EventsPath = MainMenuPath + "/EventsDisplay/";

		/// <summary>Starts the game and runs it to the main menu, its buttons wired (the menu's Start has run).</summary>
		private static void StartGame(string data) {
			LoadStartup(data);
			Assert.True(RunUntil(() => Active(MainMenuPath), 30), "no main menu");
			Frames(30);
		}

		/// <summary>What the server stand-in keeps of the player's live event.</summary>
		private static GameServer.EventRecord ServerEvent(string serverData) {
			var accounts = System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.List<GameServer.Account>>(
				File.ReadAllText(Path.Combine(serverData, "server.json")));
			return accounts.Count == 0 ? null : accounts[0].Events.Find(e => e.EventId == "event-road-rally");
		}

		[Fact]
		public void ARaceCompletesTheFirstMissionWhichResolvesAtTheResultsWithItsRewardTheRankAndARefill() {
			string data = NewData("pangolin-missions-");
			try {
				StartGame(data);

				Tap(MainMenuPath + "/MissionsButton");
				Assert.True(RunUntil(() => Active("RootUI(Clone)/DialogLayer/Missions(Clone)/List"), 5), "no missions dialog");
				Text[] rows = Player.Program.Find("RootUI(Clone)/DialogLayer/Missions(Clone)/List").GetComponentsInChildren<Text>();
				// The live event's mission, when a server has started it, comes last.
				Assert.Equal(new[] { "Mission rank: 0/1 stars", "Road Trip: Play 1 races 0/1", "Wrecker: Destroy 5 vehicles in one race 0/5" },
					Array.ConvertAll(rows, r => r.text)[0..3]);
				Tap("RootUI(Clone)/DialogLayer/Missions(Clone)/CloseButton");

				PlayerProfile profile = App.Instance.Profile;
				int cash = profile.Resources.Get(ResourceType.SoftCurrency1);
				RaceToResults();
				// The race's GamesPlayed completes Road Trip; the experience results resolve it: 100 cash, one star,
				// which completes rank 1 (200 cash) and starts rank 2; the waiting Long Haul takes the freed slot.
				Assert.True(RunUntil(() => profile.Missions.MissionRank.id == "rank-2", 10), "the mission rank did not advance");
				Assert.Equal(cash + 100 + 200, profile.Resources.Get(ResourceType.SoftCurrency1));
				Assert.Equal(0, profile.Resources.Get(ResourceType.MissionStars));
				Assert.Equal(new[] { "mission-destroy-1", "mission-distance-1" },
					profile.Missions.ActiveMissions.ConvertAll(m => m.Template.id).ToArray());
				BackToMenu();

				UserProfileTO saved = raksha.ProtoInput.FromBytes<UserProfileTO>(File.ReadAllBytes(data + PlayerProfileUtil.UserProfilePath), null);
				Assert.Equal("rank-2", saved.MissionRank);
				Assert.DoesNotContain(saved.Missions, m => m.Mission == "mission-races-1");
			} finally {
				Stop();
			}
		}

		[Fact]
		public void TheListsClaimResolvesACompletedDailyMissionWithItsRewardItsStarAndANewDaily() {
			string data = NewData("pangolin-missions-");
			try {
				StartGame(data);
				PlayerProfile profile = App.Instance.Profile;
				// Road Trip and a completed Daily Driver in the two slots.
				profile.Missions.ActiveMissions.RemoveRange(1, 2);
				profile.Missions.ActiveMissions.Add(new PlayerMissions.MissionEntry(
					new MissionEntryTO { Mission = "mission-daily-races", Active = true, Complete = true }));
				int cash = profile.Resources.Get(ResourceType.SoftCurrency1);

				Tap(MainMenuPath + "/MissionsButton");
				Assert.True(RunUntil(() => Active("RootUI(Clone)/DialogLayer/Missions(Clone)/List/ClaimButton"), 5), "no claim in the missions list");
				Tap("RootUI(Clone)/DialogLayer/Missions(Clone)/List/ClaimButton");
				// 120 cash and a star, which completes rank 1 (200 cash); a new daily takes the slot.
				Assert.Equal(cash + 120 + 200, profile.Resources.Get(ResourceType.SoftCurrency1));
				Assert.Equal("rank-2", profile.Missions.MissionRank.id);
				Assert.Equal(new[] { "mission-races-1", "mission-daily-races" },
					profile.Missions.ActiveMissions.ConvertAll(m => m.Template.id).ToArray());
				Assert.False(profile.Missions.ActiveMissions[1].Entry.Complete);
			} finally {
				Stop();
			}
		}

		[Fact]
		public void AMissionTaggedAnyCountsWhateverTagsAreActive() {
			string data = NewData("pangolin-missions-");
			try {
				StartGame(data);
				PlayerProfile profile = App.Instance.Profile;
				var template = new MissionTemplate { id = "tagged", Stat = StatType.ShotsFired, Scope = StatScopeType.Global, Amount = 2,
					Tags = new[] { MissionTagType.Any } };
				var mission = new PlayerMissions.MissionEntry(new MissionEntryTO { Mission = "tagged", Active = true }, template);
				profile.Missions.ActiveMissions.Insert(0, mission);

				profile.Stats.Add(StatType.ShotsFired, 2);
				Assert.Equal(2L, mission.Entry.Current);
				Assert.True(mission.Entry.Complete);
			} finally {
				Stop();
			}
		}

		[Fact]
		public void TheServerStartsTheLiveEventItsMissionCompletesInARaceAndItsClaimIsSentAndRewarded() {
			string data = NewData("pangolin-events-");
			string serverData = Path.Combine(data, "server");
			GameServer.Server server = StartServer(serverData);
			try {
				StartGame(data);
				// The menu's event panel turns Active once the server has answered StartEvent.
				Assert.True(RunUntil(() => App.Instance.Profile.Events.ActiveEvent != null && Active(EventsPath + "EventActiveRoot"), 30),
					"the event did not start");
				Assert.Equal("Road Rally", TextAt(EventsPath + "EventActiveRoot/Title"));
				Assert.Equal("Rally Start", TextAt(EventsPath + "EventActiveRoot/JobTitle"));
				Assert.True(Active(MainMenuPath + "/EventNotify/eventActive"));
				Assert.True(RunUntil(() => ServerEvent(serverData) != null && ServerEvent(serverData).StartedMissions.Contains("event-mission-1"), 10),
					"the server heard of no event mission");

				PlayerProfile profile = App.Instance.Profile;
				// A rally token lies where the car drives, as a kill drops it.
				RaceToResults(session => {
					RunUntil(() => session.PlayerVehicle.IsActive, "the car on the road");
					session.CreatePickupModel(GameConfigHandler.Instance.Data.GetPickupDatabaseById("pickup-rally"), session.PlayerVehicle);
					RunUntil(() => session.Pickups.Count == 0, "the token collected");
				});
				// An event mission runs, so the results open with the event panel, the mission done by the token collected.
				Assert.True(Active(HudPath + "FinishedHUD(Clone)/EventResults"));
				Assert.Equal("Rally Start", TextAt(HudPath + "FinishedHUD(Clone)/EventResults/EventTitle"));
				Assert.Equal("1", TextAt(HudPath + "FinishedHUD(Clone)/EventResults/Collected"));
				Assert.True(RunUntil(() => TextAt(HudPath + "FinishedHUD(Clone)/EventResults/MissionProgressText") == "1/1", 5), "the bar shows no 1/1");
				Assert.True(profile.Events.ActiveMission.Entry.Complete);
				BackToMenu();

				int cash = profile.Resources.Get(ResourceType.SoftCurrency1);
				Tap(EventsPath + "CTAButton");
				Assert.True(RunUntil(() => profile.Events.ActiveMission != null && profile.Events.ActiveMission.Template.id == "event-mission-2", 10),
					"no next event mission");
				Assert.Equal(cash + 300, profile.Resources.Get(ResourceType.SoftCurrency1));
				Assert.True(RunUntil(() => ServerEvent(serverData).CompletedMissions.Contains("event-mission-1"), 10),
					"the server recorded no completed event mission");
			} finally {
				Stop(server);
			}
		}
	}
}
