using System.IO;
using System.Linq;
using com.torvinex.pangolin.config;
using SAAppleMusic_Unity;
using SAStereoNS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>The developer login and the iOS stereo, each from the Startup scene.</summary>
	public class DevToolsTests {
		private const string DialogPath = "RootUI(Clone)/DialogLayer/DevLoginDialog(Clone)";
		private const string StereoPath = "RootUI(Clone)/OverlayLayer/StereoUI(Clone)";

		[Fact]
		public void DevLoginLogsInAsTheTypedUserAndItsSavedQuickLoginLogsInAgain() {
			string data = NewData("pangolin-devlogin-");
			GameServer.Server server = StartServer(Path.Combine(data, "server"));
			try {
				StartDevLogin(data);
				Assert.Equal("local", Player.Program.Find(DialogPath + "/EnvironmentInput").GetComponent<InputField>().text);
				TypeText(DialogPath + "/UsernameInput", "tester");
				Tap(DialogPath + "/LoginButton");
				RunUntil(() => MenuShown() && App.Instance.Network.HaveDoneInitialSync, "the main menu after the dev login");

				string clide = new GameServer.Accounts(Path.Combine(data, "server")).ByUsername("tester").Clide;
				Assert.Equal(clide, App.Instance.Profile.ServerClide);
				Assert.False(PlayerPrefs.HasKey("DEV_LOGIN"));
				Stop();

				// The next dev login lists the saved login; its row logs in as the same user.
				StartDevLogin(data);
				Tap(DialogPath + "/QuickLoginList/QuickLoginPanel(Clone)/item");
				RunUntil(() => MenuShown() && App.Instance.Network.HaveDoneInitialSync, "the main menu after the quick login");
				Assert.Equal(clide, App.Instance.Profile.ServerClide);
				// The install's first account and the user's: the normal login before the second dialog went out with
				// the user's cinta and made none.
				Assert.Equal(2, new GameServer.Accounts(Path.Combine(data, "server")).All.Count());

				LoginManager loginManager = App.Instance.Network.ConnectionProvider.LoginManager;
				QuickLogin saved = Assert.Single(loginManager.QuickLogins);
				Assert.Equal(("tester", "local"), (saved.Username, saved.Environment));
				loginManager.DeleteLogin(saved);
				Assert.Empty(loginManager.QuickLogins);
			} finally {
				Stop(server);
			}
		}

		[Fact]
		public void OnIosTheStereoPlaysTheGamesRadioAndTheMusicLibraryReportsNoSubscription() {
			Application.platform = RuntimePlatform.IPhonePlayer;
			try {
				LoadStartup(NewData("pangolin-ios-"));
				Text display = null;
				RunUntil(() => MenuShown() && (display = Player.Program.Find(StereoPath + "/DisplayText")?.GetComponent<Text>()) != null
					&& display.text.EndsWith(" - The Overtakers"), "the stereo playing a track");

				string first = display.text;
				Tap(StereoPath + "/SkipNextButton");
				Assert.NotEqual(first, display.text);
				Assert.True(SAStereo.Instance.IsPlaying());

				// What the shop's Apple Music item asks: the device's library answers no access, no subscription.
				SAAppleMusic.RequestAppleMusicAuthOrUpsell();
				Assert.Equal(eIOSMusicLibraryStatus.IOS_MUSIC_LIBRARY_AUTHORISATION_DENIED, SAAppleMusic.IosMusicStatus);
				Assert.Equal(eAppleMusicStatus.APPLE_MUSIC_SUBSCRIPTION_NOT_OR_LAPSED, SAAppleMusic.AppleMusicStatus);
				Assert.Equal(1, App.Instance.Profile.Stats.Get(StatType.IsIosPlatform));
				Assert.Equal(0, App.Instance.Profile.Stats.Get(StatType.AppleMusicSub));
				Assert.Equal(0, App.Instance.Profile.Stats.Get(StatType.AppleMusicGiftClaimed));
			} finally {
				Application.platform = RuntimePlatform.Android;
				Stop();
			}
		}

		/// <summary>The game started with the DEV_LOGIN pref set, up to its dialog.</summary>
		private static void StartDevLogin(string data) {
			Start(data, () => Player.Program.Find(DialogPath) != null, "the dev login dialog", settle: 0, prefs: () => PlayerPrefs.SetInt("DEV_LOGIN", 1));
		}
	}
}
