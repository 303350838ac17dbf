/*
 * Round-trips game data through the raksha serializer: each test writes an object with ToBytes,
 * reads it back with ProtoItem.FromBytes and compares fields. The profile test covers scalars,
 * arrays and nested items. The config test covers subclasses held in base-typed arrays. The last
 * test writes a Tag subclass that adds unknown keys and reads it back as a plain Tag.
 */
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using raksha;
using Xunit;

namespace Pangolin.Tests {
	public class RakshaTests {
		[Fact]
		public void UserProfileKeepsItsValuesThroughWriteAndRead() {
			// The values sit at edges a codec can get wrong: a negative long, ulong.MaxValue, a
			// fraction, an empty string inside an array and a negative array element.
			UserProfileTO profile = new UserProfileTO {
				LocalClide = "local-1",
				LeagueTier = 3,
				KeyChargeProgress = 0.25f,
				KeyChargeTsMs = -1234567890123L,
				SendId = ulong.MaxValue,
				CompletedTutorials = new[] { "intro", "" },
				LastLoginTimes = new[] { 1L, -2L },
				Resources = new[] { new Resource { type = ResourceType.SoftCurrency1, amount = 250 } },
				Vehicles = new[] { new VehicleProfileTO { id = "v1", Template = "car-1" } },
				Missions = new[] { new MissionEntryTO { Mission = "m1", Active = true, Current = 7L } },
				Counters = new UserCounters { accum1 = 42L }
			};

			UserProfileTO read = ProtoItem.FromBytes<UserProfileTO>(profile.ToBytes());

			Assert.Equal("local-1", read.LocalClide);
			Assert.Equal(3, read.LeagueTier);
			Assert.Equal(0.25f, read.KeyChargeProgress);
			Assert.Equal(-1234567890123L, read.KeyChargeTsMs);
			Assert.Equal(ulong.MaxValue, read.SendId);
			// The empty string must come back as an element of its own, keeping the array's length
			// at 2.
			Assert.Equal(new[] { "intro", "" }, read.CompletedTutorials);
			Assert.Equal(new[] { 1L, -2L }, read.LastLoginTimes);
			Assert.Equal(ResourceType.SoftCurrency1, read.Resources[0].type);
			Assert.Equal(250, read.Resources[0].amount);
			Assert.Equal("car-1", read.Vehicles[0].Template);
			Assert.Equal("m1", read.Missions[0].Mission);
			Assert.True(read.Missions[0].Active);
			Assert.Equal(7L, read.Missions[0].Current);
			Assert.Equal(42L, read.Counters.accum1);
		}

		[Fact]
		public void GameConfigKeepsNestedAndPolymorphicItems() {
			GameConfig config = new GameConfig {
				version = "7",
				GlobalConfig = new GlobalConfig { id = "global", StartingVehicle_id = "car-1", BalanceConstants = new BalanceConstants { BossMinSpawnInterval = 30 } },
				SubscriptionConfigs = new[] { new SubscriptionConfig { id = "sub", redeemPeriod = -86400 } },
				ChestTemplateItems = new Reward[] {
					new Reward { Id = "plain", quantity = 3 },
					new SubscriptionReward { Id = "s", subscriptionConfig_id = "sub", subscriptionStartTimestamp = -5L },
					new StatReward { Id = "stat", amount = 40L }
				},
				RequirementDatabase = new Requirement[] {
					new RegionRequirement { id = "region", Region = "NZ" },
					new StatRequirement { id = "stat", StatCondition = new StatCondition { Amount = 12L, Id = "races" } }
				}
			};

			GameConfig read = ProtoItem.FromBytes<GameConfig>(config.ToBytes());

			Assert.Equal("7", read.GetVersion());
			Assert.Equal("car-1", read.GlobalConfig.StartingVehicle_id);
			Assert.Equal(30, read.GlobalConfig.BalanceConstants.BossMinSpawnInterval);
			Assert.Equal(-86400, read.SubscriptionConfigs[0].redeemPeriod);
			Assert.Equal(3, read.ChestTemplateItems[0].quantity);
			// Assert.IsType fails unless the item comes back as exactly this subclass, and it
			// returns the item cast for the field checks.
			SubscriptionReward subscription = Assert.IsType<SubscriptionReward>(read.ChestTemplateItems[1]);
			Assert.Equal("s", subscription.Id);
			Assert.Equal("sub", subscription.subscriptionConfig_id);
			Assert.Equal(-5L, subscription.subscriptionStartTimestamp);
			Assert.Equal(40L, Assert.IsType<StatReward>(read.ChestTemplateItems[2]).amount);
			Assert.Equal("NZ", Assert.IsType<RegionRequirement>(read.RequirementDatabase[0]).Region);
			StatRequirement stat = Assert.IsType<StatRequirement>(read.RequirementDatabase[1]);
			Assert.Equal("stat", stat.id);
			Assert.Equal(12L, stat.StatCondition.Amount);
			Assert.Equal("races", stat.StatCondition.Id);
		}

		[Fact]
		public void UnknownKeysAreSkipped() {
			Tag tag = new NewerTag { id = "boost", icon = "Icons/Boost" };

			// The reader has to step over each unknown key, both before and after the known
			// fields, to reach id and icon unchanged.
			Tag read = ProtoItem.FromBytes<Tag>(tag.ToBytes());

			Assert.Equal("boost", read.id);
			Assert.Equal("Icons/Boost", read.icon);
		}

		/// <summary>
		/// A Tag as a later version might write it: unknown keys of every wire type around the known ones.
		/// </summary>
		private class NewerTag : Tag {
			/// <summary>
			/// The unknown keys 90 to 94 are split, with three written before the base fields and
			/// two after, so skipping is tested on both sides.
			/// </summary>
			public override void Write(ProtoOutput _output) {
				_output.Write(90, "text");
				_output.Write(91, 1.5f);
				_output.Write(92, -3L);
				base.Write(_output);
				_output.Write(93, new[] { 1, 2 });
				// This is a nested message, which the reader has to skip whole along with its own
				// fields.
				_output.Write(94, new Tag { id = "nested" }, true);
			}
		}
	}
}
