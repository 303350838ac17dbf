/*
 * Runs a new player's first sessions offline: the rate-game onboarding phase, the rate-game dialog
 * and its reward, the news dialog and the automatic guest name. The once-only checks call
 * StartOffline twice on the same data folder with a Stop in between. That way the second run sees
 * only what the first one saved. One test, which starts no game, round-trips a GameConfig holding
 * tutorial phases through ToBytes and FromBytes.
 */
using System.IO;
using com.torvinex.pangolin.config;
using raksha;
using UnityEngine;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>A new player's onboarding flow (the rate-game phase), the rate-game dialog, the news dialog, the player's name.</summary>
	public class OnboardingTests {
		private const string Dialogs = "RootUI(Clone)/DialogLayer/";
		private const string PhasePath = Dialogs + "RateGamePhase(Clone)";
		private const string RatePath = Dialogs + "RateGameDialog(Clone)";
		private const string NewsPath = Dialogs + "NewsDialog(Clone)";
		/// <summary>
		/// The id that the profile records in CompletedOnboardingFlows once the flow is finished.
		/// </summary>
		private const string Flow = "onboarding-rate-game";

		// ---- A. Onboarding and D. the name

		[Fact]
		public void ANewPlayerGetsTheOnboardingFlowOnceAndItsCompletionIsSaved() {
			string data = NewData("pangolin-onboarding-");
			try {
				StartOffline(data);
				RunUntil(() => Active(PhasePath), "the rate-game phase");
				string name = App.Instance.Profile.Name;
				// A new player is named Guest#####, so the menu asks for no name (UIPrefabs/NameChange).
				Assert.StartsWith("Guest", name);
				Assert.Null(Player.Program.Find(Dialogs + "NameChange(Clone)"));
				Assert.Equal("Hey " + name + ", are you enjoying the game?", TextAt(PhasePath + "/Bubble"));

				// Answering No leads to the dialog's sad branch, and declining there as well still
				// completes the flow.
				Tap(PhasePath + "/NoButton");
				RunUntil(() => Active(RatePath), "the rate-game dialog");
				Assert.StartsWith("Sad to hear that", TextAt(RatePath + "/BubbleText"));
				Tap(RatePath + "/NoButton");
				// Two frames give the dialog time to close before the checks.
				Frames(2);
				Assert.False(Active(RatePath));
				Assert.Contains(Flow, App.Instance.Profile.CompletedOnboardingFlows);
			} finally {
				Stop();
			}

			// A second start on the same data: the saved completion keeps the phase from showing
			// again.
			try {
				StartOffline(data);
				Frames(30);
				Assert.Contains(Flow, App.Instance.Profile.CompletedOnboardingFlows);
				Assert.False(Active(PhasePath));
			} finally {
				Stop();
			}
		}

		[Fact]
		public void APhasesDialogActionKeepsItsPrefabThroughWriteAndRead() {
			// Two different action types in one array check that each keeps its concrete type and
			// its own field through serialization.
			GameConfig config = new GameConfig {
				TutorialPhases = new[] {
					new TutorialPhaseTemplate { id = "p", IsCheckpoint = true, actions = new TutorialPhaseAction[] {
						new StartRaceAction { zoneTemplate_id = "zone-1" }, new OpenDialogAction { dialog = "UIPrefabs/Tutorial/RateGamePhase" } } }
				}
			};

			TutorialPhaseTemplate read = ProtoItem.FromBytes<GameConfig>(config.ToBytes()).TutorialPhases[0];

			Assert.True(read.IsCheckpoint);
			Assert.Equal("zone-1", Assert.IsType<StartRaceAction>(read.actions[0]).zoneTemplate_id);
			Assert.Equal("UIPrefabs/Tutorial/RateGamePhase", Assert.IsType<OpenDialogAction>(read.actions[1]).dialog);
		}

		// ---- B. Rate game

		[Fact]
		public void RatingTheGameOpensTheStorePageAndPaysTheRatingReward() {
			string data = NewData("pangolin-rategame-");
			try {
				StartOffline(data);
				RunUntil(() => Active(PhasePath), "the rate-game phase");
				long gems = App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency);

				Tap(PhasePath + "/YesButton");
				RunUntil(() => Active(RatePath), "the rate-game dialog");
				Tap(RatePath + "/YesButton");
				RunUntil(() => !Active(RatePath), "the rate-game dialog closing");

				// The store URL is built from the app's identifier.
				Assert.Equal("market://details?id=" + Application.identifier, Application.LastOpenedURL);
				// The reward is the amount of RewardForRating from the global config, added to
				// premium currency.
				Assert.Equal(gems + GameConfigHandler.Instance.GlobalConfig.RewardForRating.amount, App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency));
			} finally {
				Stop();
			}
		}

		// ---- C. News

		[Fact]
		public void TheNewsShowsOnceAndItsLinkCarriesThePlayersClide() {
			string data = NewData("pangolin-news-");
			try {
				StartOffline(data);
				RunUntil(() => Active(NewsPath), "the news dialog");
				Assert.Equal("News", TextAt(NewsPath + "/titleText"));
				Assert.Equal("Read more", TextAt(NewsPath + "/externalLinkButton/label/label"));

				Tap(NewsPath + "/externalLinkButton/button");
				// The external link carries the player's server clide, or the local one when there
				// is none.
				Assert.Equal("https://news.example/pangolin?clide=" + App.Instance.Profile.GetServerOrLocalClide(), Application.LastOpenedURL);
				Tap(NewsPath + "/externalLinkDismissButton/button");
				Frames(2);
				Assert.False(Active(NewsPath));
			} finally {
				Stop();
			}

			// The second start shows no news, so having seen it once is saved with the data.
			try {
				StartOffline(data);
				Frames(30);
				Assert.False(Active(NewsPath));
			} finally {
				Stop();
			}
		}
	}
}
