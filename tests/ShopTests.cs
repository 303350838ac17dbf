using System;
using System.IO;
using System.Linq;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using OnePF;
using raksha;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>The shop from the main menu, and the store purchase checked by the server stand-in.</summary>
	public class ShopTests {
		private const string ShopPath = "RootUI(Clone)/DialogLayer/ShopMenu(Clone)/ItemList/";
		private const string DialogPath = "RootUI(Clone)/DialogLayer/BasicDialog(Clone)";

		[Fact]
		public void BuyingWithGemsFromTheShopSpendsThemGrantsTheChestAndSavesTheProfile() {
			string data = NewData("pangolin-shop-");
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
			string data = NewData("pangolin-shop-");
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
			string data = NewData("pangolin-shop-");
			Environment.SetEnvironmentVariable("PANGOLIN_STORE_LEDGER", Path.Combine(data, "ledger.json"));
			GameServer.Server server = StartServer(Path.Combine(data, "server"));
			Purchase bought = null;
			Action<Purchase> deferred = p => bought = p;
			OpenIABEventManager.purchaseDeferredEvent += deferred;
			try {
				StartOnline(data);
				Tap(MainMenuPath + "/ShopButton");
				Frames(2);
				Tap(ShopPath + "shop-gems-iap");
				RunUntil(() => bought != null && DialogText().StartsWith("Waiting for approval"), "the store's answer", detail: Dialog);
				Tap(DialogPath + "/background");

				// Unpaid: the server does not accept the receipt and nothing is granted.
				PangolinIAP.RestorePurchases();
				RunUntil(() => DialogText().StartsWith("Transaction rejected"), "the rejection", detail: Dialog);
				Tap(DialogPath + "/background");
				Assert.Equal(10, App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency));

				// Paid by the test's own call: accepted once, the chest's 50 gems applied.
				OpenIAB.SetPaidForTest("sku-gems-small");
				PangolinIAP.RestorePurchases();
				RunUntil(() => App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency) == 60, "the 50 gems", detail: Dialog);

				// The same receipt again is already consumed and grants nothing more.
				ConsumePurchaseResp replay = null;
				var cmd = new ConsumePurchaseCommand(StoreType.GooglePlay, "USD", "", "US", bought.Serialize(), r => replay = r);
				App.Instance.Network.EnqueueRequest(cmd);
				App.Instance.Network.ForceFlushAllPending();
				RunUntil(() => replay != null, "the replay's answer", detail: Dialog);
				Assert.Equal(PurchaseResult.AlreadyConsumed, replay.consumedPurchaseResults[0].result);
				Assert.Empty(replay.rewards);
				Frames(10);
				Assert.Equal(60, App.Instance.Profile.Resources.Get(ResourceType.PremiumCurrency));
			} finally {
				OpenIABEventManager.purchaseDeferredEvent -= deferred;
				Stop(server);
				Environment.SetEnvironmentVariable("PANGOLIN_STORE_LEDGER", null);
			}
		}

		private static string DialogText() {
			GameObject message = Player.Program.Find(DialogPath + "/message");
			return message == null ? "" : message.GetComponent<Text>().text;
		}

		/// <summary>For a failure message: the dialog's text.</summary>
		private static string Dialog() {
			return "dialog: " + DialogText();
		}
	}
}
