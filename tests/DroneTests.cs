using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>A drone bought in the shop, then flying, firing and charging beside the player's car in a race.</summary>
	public class DroneTests {
		private const string DialogPath = "RootUI(Clone)/DialogLayer/";

		[Fact]
		public void ADroneFromTheShopFliesFiresAndShieldsTheCarUntilItsTimeRunsOut() {
			string data = NewData("pangolin-drone-");
			try {
				// Offline: the loopback environment with no server stand-in listening.
				LoadStartup(data);
				Assert.True(RunUntil(MainMenuPath, 900), "no main menu");
				Frames(30);

				Tap(MainMenuPath + "/ShopButton");
				Frames(2);
				Tap(DialogPath + "ShopMenu(Clone)/ItemList/shop-drone-scout");
				Assert.True(RunUntil(DialogPath + "DroneUnlockedDialog(Clone)", 300), "no drone dialog");
				Assert.Equal("UNLOCKED!", Player.Program.Find(DialogPath + "DroneUnlockedDialog(Clone)/UnlockedText").GetComponent<Text>().text);
				Assert.Equal(200, App.Instance.Profile.Resources.Get(ResourceType.SoftCurrency1));
				Assert.Equal("drone-scout", Assert.Single(App.Instance.Profile.Garage.Drones).Template);
				Tap(DialogPath + "DroneUnlockedDialog(Clone)/OkButton");
				Frames(60);
				Tap(DialogPath + "ShopMenu(Clone)/CloseButton");
				Frames(30);

				Tap(MainMenuPath + "/PlayButton");
				Assert.True(RunUntil(HudPath + "StartingHUD(Clone)", 600), "no start HUD");
				GameSessionModel session = UnityEngine.Object.FindObjectOfType<GameRunner>().GameSession;
				VehicleModel car = session.PlayerVehicle;
				DroneModel drone = car.Drones[0];
				Assert.Equal("drone-scout", drone.Definition.Template);
				int shots = 0;
				drone.Weapons.OnHardpointFired.AddListener(h => shots++);
				Input.SetTouch(true);
				while (session.State != GameSessionModel.GameState.Playing) {
					EngineLoop.RunFrame();
				}

				// Beside the car (slot 0 on the left, one car width out), firing; the 10 s charge puts a shield on the car.
				bool shielded = false;
				car.Health.OnShieldActivated.AddListener(() => shielded = true);
				for (int i = 0; i < 660; i++) {
					EngineLoop.RunFrame();
				}
				Assert.Equal(car.Runner.Position - car.Template.worldSize, drone.Runner.Position);
				Assert.Equal(car.Runner.Distance, drone.Runner.Distance);
				Assert.True(shots > 0, "the drone never fired");
				Assert.True(shielded, "no shield after a full charge");

				// After its 15 s the drone flies away.
				for (int i = 0; i < 300; i++) {
					EngineLoop.RunFrame();
				}
				Assert.Null(car.Drones[0]);
				Assert.Null(Player.Program.Find("ViewManager/Scout(Clone)"));
			} finally {
				Stop();
			}
		}
	}
}
