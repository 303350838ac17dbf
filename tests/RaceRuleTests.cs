/*
 * Runs two races through the shared game helpers. One places an enemy level with the player's car
 * and lets frames run until the session drops it, then checks the enemy's death, the race stat and
 * the kill score. The other grants a buff before the race and reads the car's modifiers.
 */
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using Xunit;
using static Pangolin.Tests.GameDriver;

namespace Pangolin.Tests {
	/// <summary>Rules of the race itself: shots destroying enemies, buffs changing the car's modifiers.</summary>
	public class RaceRuleTests {
		[Fact]
		public void ThePlayersShotsDestroyAnEnemyAheadInItsLane() {
			string data = NewData("pangolin-rules-");
			try {
				StartOffline(data, settle: 30);
				GameSessionModel session = StartRace();
				VehicleModel enemy = session.CreateVehicleModel(false, false, new VehicleProfileTO { Template = "enemy-car" });
				// Current and max health are both set from the template, so the enemy starts at
				// full health.
				enemy.Health.CurrentHealth = enemy.Health.MaxHealth = enemy.Template.health;
				enemy.Runner.Position = session.PlayerVehicle.Runner.Position;
				enemy.Runner.Distance = 1000f;
				RunUntil(() => !session.Vehicles.Contains(enemy), "the enemy gone", 10);
				Assert.False(enemy.Health.IsAlive);
				Assert.True(App.Instance.Profile.Stats.Get(StatType.VehiclesDestroyed, StatScopeType.Race) >= 1);
				Assert.True(session.ScoreTracking.KillScore >= enemy.Template.pointsValue);
			} finally {
				Stop();
			}
		}

		[Fact]
		public void AnActivePlayerBuffDoublesTheCarsScoreModifier() {
			string data = NewData("pangolin-rules-");
			try {
				StartOffline(data, settle: 30);
				App.Instance.Profile.Buffs.AddBuff(GameConfigHandler.Instance.Data.GetPlayerBuffTemplateById("buff-racer"));
				GameSessionModel session = StartRace();
				// This buff template doubles only the score modifier, and the damage modifier
				// stays at its neutral 1.
				Assert.Equal(2f, session.PlayerVehicle.Buffs.ScoreModifier);
				Assert.Equal(1f, session.PlayerVehicle.Buffs.DamageModifier);
			} finally {
				Stop();
			}
		}
	}
}
