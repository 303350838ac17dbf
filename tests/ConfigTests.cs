/*
 * Checks the baked configs, loaded when there is no cache file. The game config links the starting
 * vehicle to its database entry by id. Lang.Tran translates from the language config, fills in
 * tokens and falls back when a key is unknown.
 */
using System;
using System.IO;
using com.torvinex.pangolin.config;
using UnityEngine;
using Xunit;

namespace Pangolin.Tests {
	public class ConfigTests {
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own empty folder.
		/// </summary>
		public ConfigTests() {
			// A fresh folder holds no cache file, so the handlers load the baked copy.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "pangolin-config-" + Guid.NewGuid());
		}

		[Fact]
		public void BakedConfigResolvesTheStartingVehicleById() {
			GameConfigHandler handler = new GameConfigHandler(raksha.RakshaItem.DefaultRoot, FastlaneBakedConfigRoot.BakedRoot);

			GlobalConfig global = handler.Data.GlobalConfig;

			Assert.NotNull(global.StartingVehicle);
			Assert.Equal(global.StartingVehicle_id, global.StartingVehicle.id);
			Assert.Same(handler.Data.GetPlayerVehicleDatabaseById(global.StartingVehicle_id), global.StartingVehicle);
		}

		[Fact]
		public void TranslationsComeFromTheLanguageConfigAndUnknownKeysFallBack() {
			LangConfigHandler.Instance = new LangConfigHandler(raksha.RakshaItem.DefaultRoot, FastlaneBakedConfigRoot.BakedRoot);

			Assert.Equal("OK", Lang.Tran("button-ok"));
			Assert.Equal("Level 4", Lang.Tran("level-number", "Level", "4", "fallback"));
			// An unknown key uses the fallback text with [Level] replaced by "4"; with no
			// fallback, the key itself comes back.
			Assert.Equal("Fallback 4", Lang.Tran("no-such-key", "Level", "4", "Fallback [Level]"));
			Assert.Equal("no-such-key", Lang.Tran("no-such-key"));
		}
	}
}
