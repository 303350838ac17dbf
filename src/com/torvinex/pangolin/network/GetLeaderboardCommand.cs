/*
 * Requests one page of the global leaderboard from the game service and keeps the result on the
 * command. Fetch is a coroutine: it retries the connection until the network reports Connected,
 * queues this command, then yields one frame at a time until NetworkUtil reports it finished.
 * PopulateRequest copies the page arguments into the request. HandleResponse and ReceivedError
 * store the outcome in Players, MyPosition or Error, which the caller reads after Fetch ends.
 */
using System.Collections;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.model;
using com.torvinex.rpc;
using Util;
using UnityEngine;

namespace com.torvinex.pangolin.network {
    public class GetLeaderboardCommand : AbstractGameServiceRpc<GetLeaderboardReq, GetLeaderboardResp> {
        bool includeMyPosition = false;

        public GetLeaderboardCommand(int offset, int count, bool requestMyPosition) {
            Offset = offset;
            Count = count;
            includeMyPosition = requestMyPosition;
        }

        public int Offset { get; private set; }
        public int Count { get; private set; }

        // Out
        public LeagueRoomEntryTO[] Players { get; private set; }
        public RpcError Error { get; private set; }
        public int? MyPosition { get; private set; }

        public override RpcType RpcEnumType {
            get { return RpcType.GetLeaderboard; }
        }

        public IEnumerator Fetch() {
            var network = App.Instance.Network;
            while (network.State != NetworkManager.NetworkState.Connected) {
                // Each attempt yields on TryConnectNow(3f); the loop repeats for as long as the
                // state is not Connected, with no attempt count.
                yield return network.TryConnectNow(3f);
            }

            network.EnqueueRequest(this, true);
            while (!NetworkUtil.IsFinished(this)) {
                yield return null;
            }
        }

        protected override void PopulateRequest(GetLeaderboardReq request) {
            request.leaderboardType = LeaderboardType.Global;
            request.offset = Offset;
            request.count = Count;
            request.includeMyPosition = includeMyPosition;
        }

        protected override void HandleResponse(GetLeaderboardResp response) {
            Players = response.Players;

            NameSanitizer sanitizer = new NameSanitizer(GameConfigHandler.Instance.Data.NameConfig);
            foreach (var entry in Players) {
                // Only entries without a sanitised name are processed. The result is stored only
                // when it differs from Name, so a name the sanitizer leaves unchanged keeps an
                // empty SanitisedName.
                if (string.IsNullOrEmpty(entry.PlayerInfo.SanitisedName)){
                    var sanitised = sanitizer.Sanitize(entry.PlayerInfo.Name);
                    if (sanitised != entry.PlayerInfo.Name){
                        entry.PlayerInfo.SanitisedName = sanitised;
                    }
                }
            }
            // A position of -1 becomes null, and any other value is cast to int; for example, 42
            // gives a MyPosition of 42.
            MyPosition = response.MyPosition == -1 ? new int?() : (int) response.MyPosition;
        }

        public override bool ReceivedError(RpcError error) {
            Error = error;
            return true;
        }
    }
}
