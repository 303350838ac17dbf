using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using OnePF;
using raksha;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Pangolin.Tests {
	/// <summary>The shop from the main menu, and the store purchase checked by the server stand-in.</summary>
	public class ShopTests {
		private const string MainMenuPath = "RootUI(Clone)/DialogLayer/MainMenu(Clone)";
		private const string ShopPath = "RootUI(Clone)/DialogLayer/ShopMenu(Clone)/ItemList/";
		private const string DialogPath = "RootUI(Clone)/DialogLayer/BasicDialog(Clone)";

		[Fact]
		public void BuyingWithGemsFromTheShopSpendsThemGrantsTheChestAndSavesTheProfile() {
			string data = NewData();
			try {
				StartOffline(data);
				Tap(MainMenuPath + "/ShopButton");
				Frames(2);
				// A new player holds 10 gems and 500 cash; the bag of cash costs 10 gems and holds 1,000 cash.
				Tap(ShopPath + "shop-cash-small");
				Frames(2);

				PlayerProfile profile = App.Instance.Profile;
				Assert.Equal(0, profile.Resources.Get(ResourceType.PremiumCurrency));
				Assert.Equal(1500, profile.Resources.Get(ResourceType.SoftCurrency1));
				Assert.Equal(1000, profile.Stats.Get(StatType.SoftCurrency1Bought));
				UserProfileTO saved = ProtoInput.FromBytes<UserProfileTO>(File.ReadAllBytes(data + PlayerProfileUtil.UserProfilePath), null);
				Assert.Equal(1500, saved.Resources.First(r => r.type == ResourceType.SoftCurrency1).amount);
				Assert.Equal(0, saved.Resources.First(r => r.type == ResourceType.PremiumCurrency).amount);
			} finally {
				Stop();
			}
		}

		[Fact]
		public void AnItemThePlayerCannotAffordSpendsNothingAndOffersTheSmallestPackThatCoversTheShortfall() {
			string data = NewData();
			try {
				StartOffline(data);
				Tap(MainMenuPath + "/ShopButton");
				Frames(2);
				// The big crate costs 1,200 cash against 500 held: both cash packs cover the 700 short, the bag
				// (1,000 for 10 gems) is the smaller though the sack (5,000 for 40 gems) comes first in the config.
				Tap(ShopPath + "shop-crate-big");
				Frames(5);

				Assert.Equal(500, App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency1));
				Assert.Equal(10, App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency));
				string offer = Player.Program.Find(DialogPath + "/buttonTemplate(Clone)/label/label").GetComponent<Text>().text;
				Assert.StartsWith("Bag of Cash", offer);
			} finally {
				Stop();
			}
		}

		[Fact]
		public void AStorePurchaseGrantsNothingUnpaidAndIsConsumedOnceWhenPaid() {
			string data = NewData();
			Environment.SetEnvironmentVariable("PANGOLIN_STORE_LEDGER", Path.Combine(data, "ledger.json"));
			GameServer.Server server = GameServer.Server.Start(8000, Path.Combine(data, "server"), line => { });
			Purchase bought = null;
			Action<Purchase> deferred = p => bought = p;
			OpenIABEventManager.purchaseDeferredEvent += deferred;
			try {
				StartOnline(data);
				Tap(MainMenuPath + "/ShopButton");
				Frames(2);
				Tap(ShopPath + "shop-gems-iap");
				RunUntil(() => bought != null && DialogText().StartsWith("Waiting for approval"), "the store's answer");
				Tap(DialogPath + "/background");

				// Unpaid: the server does not accept the receipt and nothing is granted.
				PangolinIAP.RestorePurchases();
				RunUntil(() => DialogText().StartsWith("Transaction rejected"), "the rejection");
				Tap(DialogPath + "/background");
				Assert.Equal(10, App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency));

				// Paid by the test's own call: accepted once, the chest's 50 gems applied.
				OpenIAB.SetPaidForTest("sku-gems-small");
				PangolinIAP.RestorePurchases();
				RunUntil(() => App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency) == 60, "the 50 gems");

				// The same receipt again is already consumed and grants nothing more.
				ConsumePurchaseResp replay = null;
				var cmd = new ConsumePurchaseCommand(StoreType.GooglePlay, "USD", "", "US", bought.Serialize(), r => replay = r);
				App.Instance.Network.EnqueueRequest(cmd);
				App.Instance.Network.ForceFlushAllPending();
				RunUntil(() => replay != null, "the replay's answer");
				Assert.Equal(PurchaseResult.AlreadyConsumed, replay.consumedPurchaseResults[0].result);
				Assert.Empty(replay.rewards);
				Frames(10);
				Assert.Equal(60, App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency));
			} finally {
				OpenIABEventManager.purchaseDeferredEvent -= deferred;
				server.Stop();
				Stop();
				Environment.SetEnvironmentVariable("PANGOLIN_STORE_LEDGER", null);
			}
		}

		private static string NewData() {
			string data = Path.Combine(Path.GetTempPath(), "pangolin-shop-" + Guid.NewGuid());
			Directory.CreateDirectory(data);
			return data;
		}

		private static void StartOffline(string data) {
			Application.persistentDataPath = data;
			// The loopback environment with no server listening: the game goes on offline.
			PlayerPrefs.SetString("environment", "local");
			Player.Program.SetupScenes();
			SceneManager.LoadScene("Startup");
			RunUntil(MenuShown, "the main menu");
			Frames(2);
		}

		private static void StartOnline(string data) {
			Application.persistentDataPath = data;
			PlayerPrefs.SetString("environment", "local");
			Player.Program.SetupScenes();
			SceneManager.LoadScene("Startup");
			RunUntil(() => MenuShown() && App.Instance.Network.HaveDoneInitialSync && App.Instance.Network.State == NetworkManager.NetworkState.Connected, "the main menu after a sync");
			Frames(2);
		}

		private static bool MenuShown() {
			GameObject menu = Player.Program.Find(MainMenuPath);
			return menu != null && menu.activeInHierarchy && App.Instance != null && App.Instance.RootUI.Dialogs.CurrentDialog is MainMenu;
		}

		private static string DialogText() {
			GameObject message = Player.Program.Find(DialogPath + "/message");
			return message == null ? "" : message.GetComponent<Text>().text;
		}

		private static void Stop() {
			if (App.Instance != null) {
				App.Instance.Restart();
			}
			SceneManager.LoadScene("Blank");
			EngineLoop.RunFrame();
		}

		/// <summary>Frames until the condition holds; replies come from another thread, so the cap is wall-clock time.</summary>
		private static void RunUntil(Func<bool> done, string what) {
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed < TimeSpan.FromSeconds(20)) {
				if (done()) {
					return;
				}
				EngineLoop.RunFrame();
			}
			throw new Xunit.Sdk.XunitException("no " + what + " after 20 s; dialog: " + DialogText());
		}

		private static void Frames(int n) {
			for (int i = 0; i < n; i++) {
				EngineLoop.RunFrame();
			}
		}

		private static void Tap(string path) {
			GameObject go = Player.Program.Find(path);
			Assert.True(go != null, "nothing at " + path);
			go.GetComponent<Button>().onClick.Invoke();
		}
	}
}
