using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Pangolin.Tests {
	/// <summary>
	/// Drives the game as a player would, for the tests: a fresh data folder, the Startup scene offline or against the
	/// server stand-in, frames until something shows, taps and typing on the UI, and the clean-up that leaves no App behind.
	/// </summary>
	internal static class GameDriver {
		public const string MainMenuPath = "RootUI(Clone)/DialogLayer/MainMenu(Clone)";
		public const string HudPath = "RootUI(Clone)/HudLayer/";

		/// <summary>The port of the "local" environment's server: where the server stand-in listens.</summary>
		public const int ServerPort = 8000;

		/// <summary>A new, empty data folder in the temp folder, its name starting with prefix.</summary>
		public static string NewData(string prefix) {
			string data = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid());
			Directory.CreateDirectory(data);
			return data;
		}

		/// <summary>The server stand-in on 127.0.0.1:8000, keeping its accounts under serverData; stopped by <see cref="Stop"/>.</summary>
		public static GameServer.Server StartServer(string serverData) {
			return GameServer.Server.Start(ServerPort, serverData, line => { });
		}

		/// <summary>
		/// Loads the Startup scene on the data folder in the loopback ("local") environment: with no server stand-in
		/// listening the login fails and the game goes on offline. prefs, if given, sets more prefs first; it runs once the
		/// data folder's prefs are read and the environment is set.
		/// </summary>
		public static void LoadStartup(string data, Action prefs = null) {
			Application.persistentDataPath = data;
			PlayerPrefs.SetString("environment", "local");
			prefs?.Invoke();
			Player.Program.SetupScenes();
			SceneManager.LoadScene("Startup");
		}

		/// <summary>Loads the Startup scene (see <see cref="LoadStartup"/>), runs it until ready holds, then settle more frames.</summary>
		public static void Start(string data, Func<bool> ready, string what, int seconds = 20, int settle = 2, Action prefs = null) {
			LoadStartup(data, prefs);
			RunUntil(ready, what, seconds);
			Frames(settle);
		}

		/// <summary>Offline to the main menu; the menu's Start, which wires its buttons, runs on the settle frames.</summary>
		public static void StartOffline(string data, int settle = 2) {
			Start(data, MenuShown, "the main menu", settle: settle);
		}

		/// <summary>Offline to the menu, past the new player's onboarding phase and news.</summary>
		public static void StartPastOnboarding(string data) {
			StartOffline(data, 30);
			foreach (string button in new[] { "RateGamePhase(Clone)/NoButton", "RateGameDialog(Clone)/NoButton", "NewsDialog(Clone)/externalLinkDismissButton/button" }) {
				if (RunUntil("RootUI(Clone)/DialogLayer/" + button, 120)) {
					Tap("RootUI(Clone)/DialogLayer/" + button);
					Frames(30);
				}
			}
		}

		/// <summary>
		/// To the main menu with the first sync done against the server stand-in, then settle frames. A cinta given is
		/// stored for the environment first, so the login sends it.
		/// </summary>
		public static void StartOnline(string data, string cinta = null, int settle = 2) {
			Action prefs = null;
			if (cinta != null) {
				prefs = () => EnvironmentPrefs.SetString("CINTA", cinta);
			}
			Start(data, () => MenuShown() && Synced(), "the main menu after a sync", settle: settle, prefs: prefs);
		}

		/// <summary>
		/// The main menu is up and is the current dialog, or under only what the menu's start queues over it: an
		/// onboarding phase or the news.
		/// </summary>
		public static bool MenuShown() {
			GameObject menu = Player.Program.Find(MainMenuPath);
			if (menu == null || !menu.activeInHierarchy || App.Instance == null) {
				return false;
			}
			BaseDialog current = App.Instance.RootUI.Dialogs.CurrentDialog;
			return current is MainMenu || current is TutorialPhaseDialog || current is com.torvinex.pangolin.ui.NewsDialog;
		}

		/// <summary>The first sync is done and the connection is up.</summary>
		public static bool Synced() {
			return App.Instance.Network.HaveDoneInitialSync && App.Instance.Network.State == NetworkManager.NetworkState.Connected;
		}

		/// <summary>Something is at the path and active in the hierarchy.</summary>
		public static bool Active(string path) {
			GameObject go = Player.Program.Find(path);
			return go != null && go.activeInHierarchy;
		}

		/// <summary>
		/// Frames until the condition holds, else a failure naming what; replies come from another thread, so the cap is
		/// wall-clock time. detail, if given, adds to the failure message.
		/// </summary>
		public static void RunUntil(Func<bool> done, string what, int seconds = 20, Func<string> detail = null) {
			if (!RunUntil(done, seconds)) {
				throw new Xunit.Sdk.XunitException("no " + what + " after " + seconds + " s" + (detail == null ? "" : "; " + detail()));
			}
		}

		/// <summary>Frames until the condition holds, for at most the given wall-clock seconds; whether it held.</summary>
		public static bool RunUntil(Func<bool> done, int seconds) {
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed < TimeSpan.FromSeconds(seconds)) {
				if (done()) {
					return true;
				}
				EngineLoop.RunFrame();
			}
			return false;
		}

		/// <summary>Frames until something is active at the path, for at most cap frames; whether it showed.</summary>
		public static bool RunUntil(string path, int cap) {
			for (int frame = 0; frame < cap; frame++) {
				if (Active(path)) {
					return true;
				}
				EngineLoop.RunFrame();
			}
			return false;
		}

		public static void Frames(int n) {
			for (int i = 0; i < n; i++) {
				EngineLoop.RunFrame();
			}
		}

		/// <summary>From the menu, the play button and the touch held; the session once playing.</summary>
		public static GameSessionModel StartRace() {
			Tap(MainMenuPath + "/PlayButton");
			Assert.True(RunUntil(() => Active(HudPath + "StartingHUD(Clone)"), 30), "no start HUD");
			Input.SetTouch(true);
			GameSessionModel session = UnityEngine.Object.FindObjectOfType<GameRunner>().GameSession;
			Assert.True(RunUntil(() => session.State == GameSessionModel.GameState.Playing, 30), "the race did not start");
			return session;
		}

		/// <summary>Play from the menu, let racing (if given) act on the running race, then destroy the car (so it earns nothing by itself), decline the continue: the results show.</summary>
		public static void RaceToResults(Action<GameSessionModel> racing = null) {
			GameSessionModel session = StartRace();
			racing?.Invoke(session);
			session.PlayerVehicle.Health.Kill(new DamageSource());
			Assert.True(RunUntil(() => Active(HudPath + "ContinueHUD(Clone)"), 60), "no continue offer");
			Input.SetTouch(false);
			Tap(HudPath + "ContinueHUD(Clone)/NoThanks");
			Assert.True(RunUntil(() => Active(HudPath + "FinishedHUD(Clone)"), 30), "no results");
		}

		/// <summary>From the results back to the main menu: the tap that leaves is taken once the results have played (the blocker is up).</summary>
		public static void BackToMenu() {
			// A video offer on the results holds the blocker down until it is answered: it is declined.
			const string prompt = "RootUI(Clone)/TransitionLayer/VideoAdPrompt(Clone)";
			RunUntil(() => Active(HudPath + "FinishedHUD(Clone)/Blocker") || Active(prompt), 30);
			if (Active(prompt)) {
				Tap(prompt + "/NoButton");
			}
			Assert.True(RunUntil(() => Active(HudPath + "FinishedHUD(Clone)/Blocker"), 30), "results not done");
			Tap(HudPath + "FinishedHUD(Clone)/Blocker");
			Frames(10);
			Assert.True(RunUntil(() => Active(MainMenuPath), 30), "menu not back");
		}

		/// <summary>A tap on the button at the path, or on the toggle there, which flips it.</summary>
		public static void Tap(string path) {
			GameObject go = Player.Program.Find(path);
			Assert.True(go != null, "nothing at " + path);
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null) {
				toggle.isOn = !toggle.isOn;
			} else {
				go.GetComponent<Button>().onClick.Invoke();
			}
		}

		/// <summary>Types the text into the input field at the path and ends the edit.</summary>
		public static void TypeText(string path, string text) {
			InputField field = Player.Program.Find(path).GetComponent<InputField>();
			field.text = text;
			field.onEndEdit.Invoke(field.text);
		}

		public static string TextAt(string path) {
			return Player.Program.Find(path).GetComponent<Text>().text;
		}

		/// <summary>
		/// Stops the server stand-in if one is given, lifts the touch, and leaves no App behind for the next test that
		/// loads the Startup scene: the App restarted, the Blank scene loaded and one frame run.
		/// </summary>
		public static void Stop(GameServer.Server server = null) {
			if (server != null) {
				server.Stop();
			}
			Input.SetTouch(false);
			if (App.Instance != null) {
				App.Instance.Restart();
			}
			SceneManager.LoadScene("Blank");
			EngineLoop.RunFrame();
		}
	}
}
