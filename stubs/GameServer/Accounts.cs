// Stand-in for the game's server: its accounts and their stored profiles, kept in DIR/server.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer {
    public class Account {
        public string Clide { get; set; }
        public string Cinta { get; set; }
        public string Username { get; set; }
        public string RecoveryCode { get; set; }
        /// <summary>The raksha bytes of the last UserProfileTO the game sent, base64; null until then.</summary>
        public string Profile { get; set; }
        /// <summary>The live events the player started, with the event missions started and completed in each.</summary>
        public List<EventRecord> Events { get; set; } = new List<EventRecord>();

        public EventRecord Event(string eventId) {
            EventRecord record = Events.Find(e => e.EventId == eventId);
            if (record == null) {
                record = new EventRecord { EventId = eventId };
                Events.Add(record);
            }
            return record;
        }
    }

    public class EventRecord {
        public string EventId { get; set; }
        public List<string> StartedMissions { get; set; } = new List<string>();
        public List<string> CompletedMissions { get; set; } = new List<string>();
    }

    public class Accounts {
        private readonly string path;
        private readonly List<Account> all = new List<Account>();
        private readonly Random random = new Random();

        public Accounts(string dataDir) {
            Directory.CreateDirectory(dataDir);
            path = Path.Combine(dataDir, "server.json");
            if (File.Exists(path)) {
                all = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(path));
            }
        }

        public IEnumerable<Account> All { get { return all; } }

        public Account ByCinta(string cinta) {
            return all.Find(a => a.Cinta == cinta);
        }

        public Account ByClide(string clide) {
            return all.Find(a => a.Clide == clide);
        }

        public Account ByUsername(string username) {
            return all.Find(a => a.Username == username);
        }

        public Account ByRecoveryCode(string code) {
            return all.Find(a => a.RecoveryCode == code);
        }

        /// <summary>A new account under the given cinta, or under a new one when it is empty.</summary>
        public Account Create(string cinta, string username) {
            var account = new Account {
                Clide = (all.Count + 1).ToString("D8"),
                Cinta = string.IsNullOrEmpty(cinta) ? NewCinta() : cinta,
                Username = string.IsNullOrEmpty(username) ? null : username,
                RecoveryCode = NewRecoveryCode(),
            };
            all.Add(account);
            Save();
            return account;
        }

        public string NewCinta() {
            return Guid.NewGuid().ToString("N");
        }

        private string NewRecoveryCode() {
            const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            var code = new char[8];
            do {
                for (int i = 0; i < code.Length; i++) {
                    code[i] = letters[random.Next(letters.Length)];
                }
            } while (ByRecoveryCode(new string(code)) != null);
            return new string(code);
        }

        public void Save() {
            string temp = path + ".temp";
            File.WriteAllText(temp, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temp, path, true);
        }
    }
}
