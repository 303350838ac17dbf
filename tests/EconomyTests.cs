using System;
using System.IO;
using System.Linq;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using raksha;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>The profile economy from the menu: fuel, level-ups and upgrades, the paint box, the cash club.</summary>
	public class EconomyTests {
		private const string DialogLayer = "RootUI(Clone)/DialogLayer/";
		private const string ShopPath = DialogLayer + "ShopMenu(Clone)/ItemList/";

		private static void AddServerSeconds(int seconds) {
			long now = DateUtils.DateTimeToUnixMs(ServerTime.Instance.GetCurrentTime());
			ServerTime.Instance.SetCurrentTime(now + seconds * 1000L);
		}

		// ---- A. Fuel

		[Fact]
		public void WithNoKeysPlayOffersTheShopAndServerTimeRechargesOneKeyPerKeyRechargeSeconds() {
			string data = NewData("pangolin-economy-");
			try {
				StartPastOnboarding(data);
				PlayerResources resources = App.Instance.Profile.Resources;
				// A new player starts full: 5 of 5 keys. Five races' worth of keys spent; spending from full starts the charge.
				Assert.Equal(5, resources.Get(ResourceType.SoftCurrency2));
				for (int i = 0; i < 5; i++) {
					Assert.True(resources.SpendKey());
				}
				Frames(1);
				Assert.Equal(0, resources.Get(ResourceType.SoftCurrency2));

				Tap(MainMenuPath + "/PlayButton");
				Assert.True(RunUntil(DialogLayer + "BasicDialog(Clone)", 120), "no out-of-fuel dialog");
				Assert.Null(UnityEngine.Object.FindObjectOfType<GameRunner>());
				Assert.StartsWith("REFUEL", TextAt(DialogLayer + "BasicDialog(Clone)/buttonTemplate(Clone)/label/label"));
				Tap(DialogLayer + "BasicDialog(Clone)/buttonTemplate(Clone)/button");
				Assert.True(RunUntil(DialogLayer + "ShopMenu(Clone)", 120), "REFUEL opens no shop");

				// 1.5 × KeyRechargeSeconds (600) of server time: one key, half the next one charged.
				AddServerSeconds(900);
				Frames(2);
				Assert.Equal(1, resources.Get(ResourceType.SoftCurrency2));
				Assert.InRange(resources.GetCurrentKeyChargeProgress(), 0.49f, 0.51f);
				AddServerSeconds(300);
				Frames(2);
				Assert.Equal(2, resources.Get(ResourceType.SoftCurrency2));
			} finally {
				Stop();
			}
		}

		[Fact]
		public void WithOneKeyMissingTheKeysFullTimeCountsTheChargeAlreadyMade() {
			string data = NewData("pangolin-economy-");
			try {
				StartPastOnboarding(data);
				PlayerResources resources = App.Instance.Profile.Resources;
				Assert.True(resources.SpendKey());
				// 120 of the 600 s charged: the last key is full 480 s from now.
				AddServerSeconds(120);
				DateTime now = ServerTime.Instance.GetCurrentTime();
				Assert.InRange((resources.CalculateTimeKeysRecharged() - now).TotalSeconds, 479, 481);
			} finally {
				Stop();
			}
		}

		// ---- B. Level-up, level rewards and upgrades

		[Fact]
		public void TheFirstRaceSpendsAKeyAndItsMissionXpLevelsUpWithRewardsRefuelAndTheLevelTwoUpgrade() {
			string data = NewData("pangolin-economy-");
			try {
				StartPastOnboarding(data);
				PlayerProfile profile = App.Instance.Profile;
				int gems = profile.Resources.Get(ResourceType.PremiumCurrency);
				Assert.False(profile.IsUpgradeUnlocked(UpgradeType.Pickup1));
				LevelUpEvent levelUp = null;
				App.Instance.ProfileUtil.CurrentProfileBus.AddListener<LevelUpEvent>(e => levelUp = e, null);

				Tap(MainMenuPath + "/PlayButton");
				Assert.True(RunUntil(() => Active(HudPath + "StartingHUD(Clone)"), 30), "no start HUD");
				Assert.Equal(4, profile.Resources.Get(ResourceType.SoftCurrency2));
				UnityEngine.Input.SetTouch(true);
				Assert.True(RunUntil(() => Active(HudPath + "ContinueHUD(Clone)"), 60), "no continue offer");
				UnityEngine.Input.SetTouch(false);
				Tap(HudPath + "ContinueHUD(Clone)/NoThanks");
				Assert.True(RunUntil(() => Active(HudPath + "FinishedHUD(Clone)"), 30), "no results");

				// Road Trip's 100 XP reaches level 2 (100 XP): its 5 gems, and its RefreshFuel tops the keys back to 5.
				Assert.True(RunUntil(() => levelUp != null, 10), "no level-up at the results");
				Assert.Equal(1, levelUp.OldLevel);
				Assert.Equal(2, levelUp.NewLevel);
				Assert.Equal(2, profile.Resources.Level);
				Assert.Equal(gems + 5, profile.Resources.Get(ResourceType.PremiumCurrency));
				Assert.Equal(5, profile.Resources.Get(ResourceType.SoftCurrency2));
				BackToMenu();
				Frames(10);

				// The menu's profile check unlocks the free upgrade that needs level 2.
				Assert.True(profile.IsUpgradeUnlocked(UpgradeType.Pickup1));
				UserProfileTO saved = ProtoInput.FromBytes<UserProfileTO>(File.ReadAllBytes(data + PlayerProfileUtil.UserProfilePath), null);
				Assert.Contains(saved.Resources, r => r.type == ResourceType.Level && r.amount == 2);
				Assert.Contains(saved.ItemUpgrades, u => u.upgradeType == UpgradeType.Pickup1 && u.level == 0);
			} finally {
				Stop();
			}
		}

		// ---- C. Subscriptions

		[Fact]
		public void TheCashClubFromTheShopPaysItsPeriodChestOncePerDayAtStart() {
			string data = NewData("pangolin-economy-");
			try {
				StartPastOnboarding(data);
				Tap(MainMenuPath + "/ShopButton");
				Frames(2);
				Tap(ShopPath + "shop-cash-club");
				Frames(5);
				Assert.True(App.Instance.Profile.Subscriptions.IsSubscriptionConfigActive("sub-cash-club"));
				Assert.Equal(400, App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency1));
				Stop();

				// The next start claims the day's chest: a bag of 1,000 cash; a start within the day claims nothing.
				StartOffline(data, 30);
				Assert.Equal(1400, App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency1));
				Stop();
				StartOffline(data, 30);
				Assert.Equal(1400, App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency1));
			} finally {
				Stop();
			}
		}

		// ---- D. Gacha box

		[Fact]
		public void ThePaintBoxGivesEachSkinOnceAndCountsTheBox() {
			string data = NewData("pangolin-economy-");
			try {
				StartPastOnboarding(data);
				PlayerProfile profile = App.Instance.Profile;
				int boxUpdates = 0;
				App.Instance.ProfileUtil.CurrentProfileBus.AddListener<BoxedGachaCountUpdatedEvent>(e => boxUpdates++, null);
				Tap(MainMenuPath + "/ShopButton");
				Frames(2);
				Tap(ShopPath + "shop-skin-box");
				Frames(5);
				Tap(ShopPath + "shop-skin-box");
				Frames(5);

				// Drawn without replacement: two boxes, both skins.
				Assert.Equal(new[] { "skin-blue", "skin-red" }, profile.Skins.UnlockedSkins.Select(s => s.id).OrderBy(id => id).ToArray());
				Assert.Equal(2, boxUpdates);
				Assert.Equal(300, profile.Resources.Get(ResourceType.SoftCurrency1));
				UserProfileTO saved = ProtoInput.FromBytes<UserProfileTO>(File.ReadAllBytes(data + PlayerProfileUtil.UserProfilePath), null);
				Assert.Equal(2, saved.UnlockedSkins.Length);
			} finally {
				Stop();
			}
		}
	}
}
