// Stand-in for the game's server: listens on 127.0.0.1 and answers the game's rpc messages from its accounts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.torvinex.cms;
using com.torvinex.network.proto;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using com.torvinex.rpc;
using com.torvinex.rpc.userservice;
using raksha;

namespace GameServer {
    /// <summary>
    /// One message in, one reply out, on the connection it came from; the reply repeats the id and
    /// answers the calls in order. The connection is the session: game and content calls need a
    /// login on it first.
    /// </summary>
    public class Server {
        /// <summary>Error codes of this stand-in: a call before any login, a call it does not know.</summary>
        public const int ErrorNoSession = 1;
        public const int ErrorUnknownCall = 2;
        /// <summary>The game's own code for a banned account (ErrorCode.Banned).</summary>
        public const int ErrorBanned = 8025;

        private readonly TcpListener listener;
        private readonly Accounts accounts;
        private readonly Purchases purchases;
        private readonly string cmsDir;
        private readonly string dataDir;
        private readonly Action<string> log;
        private readonly object gate = new object();
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        private Server(int port, string dataDir, Action<string> log) {
            this.log = log;
            accounts = new Accounts(dataDir);
            purchases = new Purchases(dataDir);
            cmsDir = Path.Combine(dataDir, "cms");
            this.dataDir = dataDir;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public static Server Start(int port, string dataDir, Action<string> log) {
            var server = new Server(port, dataDir, log);
            server.listener.Start();
            server.log("server: listening on 127.0.0.1:" + server.Port + ", data " + Path.GetFullPath(dataDir));
            new Thread(server.Accept) { IsBackground = true, Name = "GameServer accept" }.Start();
            return server;
        }

        public void Stop() {
            listener.Stop();
            lock (gate) {
                foreach (TcpClient client in clients) {
                    client.Close();
                }
            }
        }

        private void Accept() {
            while (true) {
                TcpClient client;
                try {
                    client = listener.AcceptTcpClient();
                } catch (Exception) {
                    return;
                }
                lock (gate) {
                    clients.Add(client);
                }
                new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServer connection" }.Start();
            }
        }

        private class Session {
            public string Clide;
            /// <summary>The connection ends after the reply being sent.</summary>
            public bool Closing;
        }

        private void Serve(TcpClient client) {
            var session = new Session();
            try {
                using (client) {
                    NetworkStream stream = client.GetStream();
                    RpcMessage message;
                    while ((message = RpcConnection.ReadFrame(stream)) != null) {
                        RpcMessage reply;
                        lock (gate) {
                            reply = Answer(message, session);
                        }
                        RpcConnection.WriteFrame(stream, reply);
                        if (session.Closing) {
                            break;
                        }
                    }
                }
            } catch (Exception e) when (e is IOException || e is ObjectDisposedException) {
            }
            lock (gate) {
                clients.Remove(client);
            }
        }

        private RpcMessage Answer(RpcMessage message, Session session) {
            var header = new ServerClientMessageHeader {
                timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                status = GatewayStatus.OK,
                newversion = null,
            };
            var reply = new RpcMessage { id = message.id, service = message.service, batchHeader = new byte[0] };
            var calls = new RpcCall[message.calls.Length];
            Operator settings = Operator.Read(dataDir);
            if (settings.Maintenance) {
                // Down for maintenance: the status alone answers, the calls get nothing, and the connection ends.
                header.status = GatewayStatus.MAINTENANCE_MODE;
                session.Closing = true;
            }
            for (int i = 0; i < calls.Length; i++) {
                RpcCall call = message.calls[i];
                calls[i] = new RpcCall { code = call.code, header = new byte[0] };
                string version;
                if (settings.Maintenance) {
                    // Unanswered: the status says why.
                } else if (message.service != "userservice" && IsOlder(settings.ClientVersion, message.service, call, out version)) {
                    // The header alone answers: the client's version is older than the oldest served.
                    header.status = GatewayStatus.OUT_OF_DATE;
                    header.newversion = new VersionInfoTO();
                    log("server: client " + version + " is out of date (oldest served " + settings.ClientVersion + ")");
                } else if (message.service == "userservice") {
                    calls[i].body = UserCall(call, session).ToBytes();
                } else if (session.Clide == null) {
                    header.status = GatewayStatus.INVALID_SESSION;
                    calls[i].error = ErrorNoSession;
                } else if (settings.Banned.Contains(session.Clide)) {
                    calls[i].error = ErrorBanned;
                } else if (message.service == "gameservice") {
                    // A client older than the latest release is still served, and told of the release.
                    if (IsOlder(settings.LatestVersion, message.service, call, out version)) {
                        header.newversion = new VersionInfoTO();
                    }
                    ProtoItem body = GameCall(call, accounts.ByClide(session.Clide));
                    if (body == null) {
                        calls[i].error = ErrorUnknownCall;
                    } else {
                        calls[i].body = body.ToBytes();
                    }
                } else if (message.service == "cms" && call.code == GetConfigCommand.RpcCode) {
                    calls[i].body = ConfigCall(ProtoItem.FromBytes<GetConfigReq>(call.body)).ToBytes();
                } else {
                    calls[i].error = ErrorUnknownCall;
                }
                log("server: " + message.service + " " + CallName(message.service, call.code) + " -> " + (calls[i].error != 0 ? "error " + calls[i].error : header.status != GatewayStatus.OK ? header.status.ToString() : "ok"));
            }
            reply.calls = calls;
            reply.header = header.ToBytes();
            return reply;
        }

        /// <summary>
        /// Whether the version the call's request header gives (the game service's app version, the content service's
        /// client version) is older than the operator's given version (the oldest served, the latest release); a call
        /// that gives none is not.
        /// </summary>
        private static bool IsOlder(string operatorVersion, string service, RpcCall call, out string version) {
            version = null;
            if (service == "gameservice") {
                var header = ProtoItem.FromBytes<com.torvinex.pangolin.commands.RequestHeader>(call.header ?? new byte[0]);
                version = header.analyticsData == null || header.analyticsData.app == null ? null : header.analyticsData.app.version;
            } else if (service == "cms") {
                version = ProtoItem.FromBytes<com.torvinex.cms.RequestHeader>(call.header ?? new byte[0]).clientVersion;
            }
            return !string.IsNullOrEmpty(operatorVersion) && !string.IsNullOrEmpty(version)
                && Pangolin.Utility.VersionCompare.Compare(version, operatorVersion) < 0;
        }

        private static string CallName(string service, int code) {
            if (service == "userservice") {
                return ((ReqRepType)code).ToString();
            }
            if (service == "gameservice") {
                return ((RpcType)code).ToString();
            }
            return service == "cms" && code == GetConfigCommand.RpcCode ? "GetConfig" : code.ToString();
        }

        private BaseResp UserCall(RpcCall call, Session session) {
            BaseReq request = ProtoItem.FromBytes<BaseReq>(call.body ?? new byte[0]);
            if (request.reqAllInOneLogin != null) {
                ReqAllInOneLogin login = request.reqAllInOneLogin;
                Account account;
                if (login.loginBy == LoginBy.USERNAME) {
                    // No username names no account (the cinta accounts have none).
                    if (string.IsNullOrEmpty(login.username)) {
                        return new BaseResp { status = ReqRepStatus.FAILED };
                    }
                    account = accounts.ByUsername(login.username) ?? accounts.Create(null, login.username);
                } else {
                    account = string.IsNullOrEmpty(login.cinta) ? null : accounts.ByCinta(login.cinta);
                    if (account == null) {
                        account = accounts.Create(login.cinta, null);
                        log("server: new account " + account.Clide + ", recovery code " + account.RecoveryCode);
                    }
                }
                session.Clide = account.Clide;
                log("server: login " + login.loginBy + " -> clide " + account.Clide);
                return new BaseResp {
                    respAllInOneLogin = new RespAllInOneLogin {
                        clide = account.Clide,
                        cinta = account.Cinta,
                        authenticationTicket = Guid.NewGuid().ToString("N"),
                    },
                };
            }
            if (request.reqRecoverLogin != null) {
                Account account = accounts.ByRecoveryCode(request.reqRecoverLogin.recoveryCode);
                if (account == null) {
                    return new BaseResp { status = ReqRepStatus.FAILED };
                }
                if (request.reqRecoverLogin.detachOldCintas) {
                    // The installs that used the old cinta no longer reach this account.
                    account.Cinta = accounts.NewCinta();
                    accounts.Save();
                }
                return new BaseResp { respRecoverLogin = new RespRecoverLogin { cinta = account.Cinta } };
            }
            return new BaseResp { status = ReqRepStatus.FAILED };
        }

        /// <summary>The response body, or null for a call this stand-in does not know.</summary>
        private ProtoItem GameCall(RpcCall call, Account account) {
            byte[] body = call.body ?? new byte[0];
            switch ((RpcType)call.code) {
                case RpcType.Sync:
                    UserProfileTO stored = StoredProfile(account);
                    return new SyncResp { userProfile = stored, leagueRoom = Room(stored) };

                case RpcType.UpdateProfileAudit:
                    Store(account, ProtoItem.FromBytes<UpdateProfileAuditReq>(body).userProfile);
                    return new ProtoItem();

                case RpcType.CompleteRestoreAudit:
                    return new ProtoItem();

                case RpcType.CompleteEventMission:
                    CompleteEventMissionReq completed = ProtoItem.FromBytes<CompleteEventMissionReq>(body);
                    EventRecord finished = account.Event(completed.eventId);
                    if (!finished.CompletedMissions.Contains(completed.missionId)) {
                        finished.CompletedMissions.Add(completed.missionId);
                    }
                    Store(account, completed.userProfile);
                    accounts.Save();
                    log("server: event " + completed.eventId + " mission " + completed.missionId + " completed (" + finished.CompletedMissions.Count + " done)");
                    return new CompleteEventMissionResp();

                case RpcType.StartEvent:
                    StartEventReq start = ProtoItem.FromBytes<StartEventReq>(body);
                    account.Event(start.eventId);
                    accounts.Save();
                    log("server: event " + start.eventId + " started for " + account.Clide);
                    return new StartEventResp { result = StartEventResult.Ok };

                case RpcType.StartEventMission:
                    StartEventMissionReq mission = ProtoItem.FromBytes<StartEventMissionReq>(body);
                    EventRecord started = account.Event(mission.eventId);
                    if (!started.StartedMissions.Contains(mission.missionId)) {
                        started.StartedMissions.Add(mission.missionId);
                    }
                    accounts.Save();
                    log("server: event " + mission.eventId + " mission " + mission.missionId + " started");
                    return new StartEventMissionResp();

                case RpcType.UpdateLeagueRoom:
                    Store(account, ProtoItem.FromBytes<UpdateLeagueRoomReq>(body).userProfile);
                    return new UpdateLeagueRoomResp { leagueRoom = Room(StoredProfile(account)) };

                case RpcType.ConsumeRewards:
                    ConsumeRewardsReq rewards = ProtoItem.FromBytes<ConsumeRewardsReq>(body);
                    Store(account, rewards.userProfile);
                    return purchases.ClaimRewards(rewards, account.Clide);

                case RpcType.ConsumePurchase:
                    ConsumePurchaseResp consumed = purchases.Consume(ProtoItem.FromBytes<ConsumePurchaseReq>(body), account.Clide);
                    log("server: purchase " + consumed.consumedPurchaseResults[0].transactionId + " -> " + consumed.consumedPurchaseResults[0].result);
                    return consumed;

                case RpcType.GetLeaderboard:
                    GetLeaderboardReq board = ProtoItem.FromBytes<GetLeaderboardReq>(body);
                    List<LeagueRoomEntryTO> ranked = Entries(p => true);
                    int position = ranked.FindIndex(e => e.Clide == account.Clide);
                    return new GetLeaderboardResp {
                        Players = ranked.Skip(board.offset).Take(board.count).ToArray(),
                        // The caller's rank, counted from 1 as the client shows it.
                        MyPosition = board.includeMyPosition && position >= 0 ? position + 1 : -1,
                    };
            }
            return null;
        }

        /// <summary>
        /// "No change" (no bytes) unless DIR/cms holds a config of the type, saved as TYPE@VERSION.bytes,
        /// whose version differs from the client's (or the client forces the download).
        /// </summary>
        private GetConfigResp ConfigCall(GetConfigReq request) {
            var resp = new GetConfigResp { type = request.type, version = request.version };
            string file = Directory.Exists(cmsDir)
                ? Directory.GetFiles(cmsDir, request.type + "@*.bytes").OrderBy(f => f, StringComparer.Ordinal).LastOrDefault()
                : null;
            if (file != null) {
                string name = Path.GetFileNameWithoutExtension(file);
                string version = name.Substring(name.IndexOf('@') + 1);
                if (version != request.version || request.forceDownload) {
                    resp.version = version;
                    resp.config = File.ReadAllBytes(file);
                    log("server: " + request.type + " " + request.version + " -> " + version);
                }
            }
            return resp;
        }

        private static UserProfileTO StoredProfile(Account account) {
            return account.Profile == null ? null : ProtoItem.FromBytes<UserProfileTO>(Convert.FromBase64String(account.Profile));
        }

        private void Store(Account account, UserProfileTO profile) {
            if (profile != null) {
                account.Profile = Convert.ToBase64String(profile.ToBytes());
                accounts.Save();
            }
        }

        /// <summary>
        /// The players whose stored profile is in the same league tier (tier 1 for an account with no profile yet, as the
        /// game makes every new player), best high score first, and the operator's league boss.
        /// </summary>
        private LeagueRoomTO Room(UserProfileTO profile) {
            int tier = profile == null ? 1 : profile.LeagueTier;
            List<LeagueRoomEntryTO> entries = Entries(p => p.LeagueTier == tier);
            long bossScore = Operator.Read(dataDir).LeagueBossScore;
            if (bossScore > 0) {
                entries.Add(new LeagueRoomEntryTO { Clide = "BOSS", Score = bossScore, PlayerInfo = new PlayerInfoTO { Name = "BOSS" } });
            }
            return new LeagueRoomTO { Entries = entries.ToArray() };
        }

        private List<LeagueRoomEntryTO> Entries(Func<UserProfileTO, bool> filter) {
            var entries = new List<LeagueRoomEntryTO>();
            foreach (Account account in accounts.All) {
                UserProfileTO p = StoredProfile(account);
                if (p == null || !filter(p)) {
                    continue;
                }
                StatEntryTO high = p.Stats.FirstOrDefault(s => s.Stat == StatType.HighScore);
                Resource level = p.Resources.FirstOrDefault(r => r.type == ResourceType.Level);
                entries.Add(new LeagueRoomEntryTO {
                    Clide = account.Clide,
                    Score = high == null ? 0 : high.Amount,
                    PlayerInfo = new PlayerInfoTO {
                        Name = p.Name,
                        SanitisedName = p.SanitisedName,
                        ProfileImage = p.ProfileImage,
                        Level = level == null ? 0 : level.amount,
                    },
                });
            }
            return entries.OrderByDescending(e => e.Score).ToList();
        }
    }
}
