using com.torvinex.pangolin.config;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>Deep links from the attribution SDK stand-in: a loot link pays its chest once, a shop link opens the shop.</summary>
	public class DeepLinkTests {
		private const string DialogPath = "RootUI(Clone)/DialogLayer/BasicDialog(Clone)";

		[Fact]
		public void ALootLinkGivenBeforeTheProfilePaysOnceAndAShopLinkOpensTheShop() {
			string data = NewData("pangolin-deeplink-");
			// As in a new process, no App listens yet: the link that opens the app waits for the profile.
			AppsFlyerUtils.OnDeepLinkAttributionRecieved = null;
			AppsFlyer.OpenLink("fastlane://loot/cash");
			try {
				StartPastOnboarding(data);
				PlayerProfile profile = App.Instance.Profile;
				int cash = GameConfigHandler.Instance.GlobalConfig.StartingSoftCurrency1 + 1000;
				Assert.Equal(cash, profile.Resources.Get(ResourceType.SoftCurrency1));

				AppsFlyer.OpenLink("https://pangolin.onelink.me/x?af_dp=fastlane%3A%2F%2Floot%2Fcash");
				Assert.True(RunUntil(DialogPath, 60), "no dialog");
				Assert.Equal("This loot link has already been redeemed.", TextAt(DialogPath + "/message"));
				Assert.Equal(cash, profile.Resources.Get(ResourceType.SoftCurrency1));

				Tap(DialogPath + "/background");
				AppsFlyer.OpenLink("fastlane://open/shop/shop-crate-big");
				Assert.True(RunUntil("RootUI(Clone)/DialogLayer/ShopMenu(Clone)", 60), "no shop");
			} finally {
				Stop();
			}
		}
	}
}
