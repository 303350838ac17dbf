// Stand-in for the game's server: the store purchases it has consumed and the rewards they granted that the game
// has yet to claim, kept in DIR/purchases.json; receipts are checked against the store stand-in's ledger.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using Newtonsoft.Json;
using OnePF;

namespace GameServer {
    public class Purchases {
        private class State {
            /// <summary>Consumed order id -> the clide it was consumed for.</summary>
            public Dictionary<string, string> Consumed { get; set; } = new Dictionary<string, string>();
            /// <summary>Clide -> ids of rewards granted by a consumed purchase and not yet claimed.</summary>
            public Dictionary<string, List<string>> Unclaimed { get; set; } = new Dictionary<string, List<string>>();
        }

        private readonly string path;
        private readonly State state = new State();
        private GameConfig config;

        public Purchases(string dataDir) {
            path = Path.Combine(dataDir, "purchases.json");
            if (File.Exists(path)) {
                state = System.Text.Json.JsonSerializer.Deserialize<State>(File.ReadAllText(path));
            }
        }

        /// <summary>
        /// A receipt the store recorded as paid and not consumed here before is Accepted with its chest's rewards;
        /// one consumed before is AlreadyConsumed; an unpaid or unknown one is NotAccepted.
        /// </summary>
        public ConsumePurchaseResp Consume(ConsumePurchaseReq request, string clide) {
            Purchase receipt = null;
            try {
                receipt = JsonConvert.DeserializeObject<Purchase>(request.receiptJson);
            } catch (Newtonsoft.Json.JsonException) {
            }
            StoreLedger.Sale sale = receipt == null ? null : StoreLedger.Find(receipt.OrderId);
            var result = new ConsumePurchaseResult { result = PurchaseResult.NotAccepted, skuId = sale == null ? "" : sale.Sku, transactionId = sale == null ? "" : sale.OrderId };
            var resp = new ConsumePurchaseResp { consumedPurchaseResults = new[] { result } };
            if (sale == null || !sale.Paid || sale.Sku != receipt.Sku) {
                return resp;
            }
            if (state.Consumed.ContainsKey(sale.OrderId)) {
                result.result = PurchaseResult.AlreadyConsumed;
                return resp;
            }
            InAppPurchaseChestTemplate iapChest = Config().InAppPurchaseChestDatabase.FirstOrDefault(c => c.sku_id == sale.Sku);
            if (iapChest == null) {
                return resp;
            }
            ChestTemplate chest = Config().ChestDatabase.First(c => c.id == iapChest.chest_id);
            resp.rewards = chest.Rewards_id.Select(id => Config().ChestTemplateItems.First(r => r.Id == id)).ToArray();
            result.result = PurchaseResult.Accepted;
            result.inAppPurchaseChestId = iapChest.chest_id;
            state.Consumed[sale.OrderId] = clide;
            if (!state.Unclaimed.ContainsKey(clide)) {
                state.Unclaimed[clide] = new List<string>();
            }
            state.Unclaimed[clide].AddRange(resp.rewards.Select(r => r.Id));
            Save();
            return resp;
        }

        /// <summary>Success for a reward a consumed purchase granted the player and not claimed yet; Failed otherwise.</summary>
        public ConsumeRewardsResp ClaimRewards(ConsumeRewardsReq request, string clide) {
            List<string> unclaimed;
            if (!state.Unclaimed.TryGetValue(clide, out unclaimed)) {
                unclaimed = new List<string>();
            }
            var resp = new ConsumeRewardsResp {
                results = request.rewardIds.Select(id => new ConsumeRewardResult {
                    rewardId = id,
                    result = unclaimed.Remove(id) ? ConsumeRewardResultStatus.Success : ConsumeRewardResultStatus.Failed,
                }).ToArray(),
            };
            Save();
            return resp;
        }

        /// <summary>The baked game config, read once, the way the game reads it.</summary>
        private GameConfig Config() {
            if (config == null) {
                config = JsonFx.Json.JsonReader.Deserialize<GameConfig>(File.ReadAllText(Path.Combine(UnityEngine.Resources.Root, "config", "GameConfig.json")));
            }
            return config;
        }

        private void Save() {
            File.WriteAllText(path + ".temp", System.Text.Json.JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(path + ".temp", path, true);
        }
    }
}
