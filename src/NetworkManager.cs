/*
 * Keeps a client connected to a game server and delivers queued audit commands, holding the queue
 * on disk so it survives restarts. Init creates the connection provider, starts the NetworkTask
 * coroutine and reloads saved requests from NetworkTransactionLog. NetworkTask moves through the
 * Disconnected, Connecting and Connected states, and each state is run by its own coroutine.
 * EnqueueRequest drops requests that newer ones supersede, writes new persisted requests to the
 * log and appends them to NetworkRequests. Once the first sync has finished, ConnectedLoop sends a
 * prefix of that queue, holds sent commands in AwaitingResponses, and deletes their log files when
 * they succeed or fail. The class also merges profiles received from the server, handles account
 * recovery and sends league-room requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.torvinex.network;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using com.torvinex.rpc;
using Network;
using raksha;
using UnityEngine;

public class NetworkManager {
    public enum NetworkState {
        Disconnected,
        Connecting,
        Connected,
    }

    private const string LAST_PROFILE_SEND_TIME_PREF = "pangolin.LastProfileSendTime";

    /// <summary>
    /// The default is an empty lambda, so the State setter can call it without a null check. It
    /// fires only when the state actually changes.
    /// </summary>
    public Action<NetworkState> OnNetworkStateChanged = state => { };

    private NetworkState _state;
    public NetworkState State {
        get { return _state; }
        // Assigning the current state does nothing. Init sets Disconnected, which is already the
        // default value of the field, so no event fires at startup.
        private set {
            if (_state != value) {
                _state = value;
                OnNetworkStateChanged(_state);
            }
        }
    }

    /// <summary>
    /// Starts at the minimum DateTime, so the first attempt is never held back. After that,
    /// ConnectToNetwork waits until this time plus MininumConnectionAttemptWait has passed, unless
    /// tryConnectNow is set.
    /// </summary>
    public DateTime LastConnectionAttemptTime = new DateTime();
    public TimeSpan MininumConnectionAttemptWait = TimeSpan.FromSeconds(10);

    IPangolinCoroutineRunner CoroutineRunner;

    public ConnectionProvider ConnectionProvider { get; private set; }

    /// <summary>
    /// The field initializer runs the log's constructor, which creates the transaction directory
    /// and throws if it cannot.
    /// </summary>
    NetworkTransactionLog transactionLog = new NetworkTransactionLog();
    /// <summary>
    /// ConnectedLoop fetches CMS config once while connected and then clears this flag.
    /// </summary>
    public bool CheckForNewCMS = true;

    /// <summary>
    /// Commands already given to GameService stay here until their status is SUCCESS or FAILURE.
    /// Then they are removed and their persisted file is deleted.
    /// </summary>
    public readonly List<IAuditCommand> AwaitingResponses = new List<IAuditCommand>();
    public bool IsAwaitingResponses { get { return AwaitingResponses.Any(); } }

    /// <summary>
    /// Pending commands in enqueue order. ConnectedLoop always sends a prefix of this list, so the
    /// order of delivery is kept.
    /// </summary>
    public readonly List<IAuditCommand> NetworkRequests = new List<IAuditCommand>();
    /// <summary>
    /// Set by RecievedPlayerProfile. Dispatch from NetworkRequests waits for it, and
    /// WaitForConnection queues a SyncRpcCommand while it is false.
    /// </summary>
    public bool HaveDoneInitialSync = false;

    /// <summary>
    /// Passed to StartLogin on every attempt. DevLogin becomes Online after SyncCommandCompleted.
    /// </summary>
    private LoginStartMode StartMode;
    public LeagueRoomModel LeagueRoom = new LeagueRoomModel();

    /// <summary>
    /// Receives the recovered cinta, or null when recovery could not reach the server.
    /// </summary>
    public Action<string> OnRecoverLogin = cinta => { };

    public Action<bool> OnBanInfo = banned => { };

    /// <summary>
    /// If \a IsForceFlushPending is set, initiate the process of sending ALL
    /// of the pending requests to the server.
    /// 
    /// This is conditional upon the fact that we have already completed the
    /// HaveDoneInitialSync.
    /// </summary>
    public bool IsForceFlushPending { get; private set; }

    /// <summary>
    /// For the purpose of eliminating redundant player profile sends, we track
    /// when we last sent a player profile up to the server.
    /// </summary>
    public DateTime LastProfileSendTime {
        // Returns the value held in memory. MarkProfileForInstantSend changes it without writing
        // it to PlayerPrefs.
        get { return lastProfileSendTime; }
    }

    /// <summary>
    /// Set by TryConnectNow to skip the waits in ConnectToNetwork. Cleared once an attempt begins.
    /// </summary>
    private bool tryConnectNow = false;
    /// <summary>
    /// Checked between passes of NetworkTask, so the loop ends after the current pass finishes.
    /// </summary>
    private bool tornDown = false;

    /// <summary>For the purpose of eliminating redundant player profile sends, we track
    /// when we last sent a player profile up to the server.</summary>
    private DateTime lastProfileSendTime;

    /// <summary>
    /// If true, we're in the middle of recovering a player account.
    /// </summary>
    public bool AccountRecoveryInProgress { get; set; }

    /// <summary>
    /// True only for persisted requests that ask to wait. With All, it tells ConnectedLoop that
    /// every queued request can stay until a force flush.
    /// </summary>
    private Func<IAuditCommand, bool> arePersistedNetworkRequestThatCanWaitForDispatch;


    public NetworkManager() {
        // The default "0" gives the Unix epoch when nothing has been stored. Convert.ToInt64
        // throws if the stored text is not numeric.
        string s = PlayerPrefs.GetString(LAST_PROFILE_SEND_TIME_PREF, "0");
        long n = Convert.ToInt64(s);
        this.lastProfileSendTime = DateUtils.UnixSecondsToDateTime(n);

        NetworkLogger networkLogger = new NetworkLogger();
        // These are static fields on each generic RPC service type, so every NetworkManager
        // constructed replaces the logger for both.
        AbstractRpcService<com.torvinex.cms.BatchRequestHeader, com.torvinex.cms.BatchResponseHeader, com.torvinex.cms.RequestHeader, com.torvinex.cms.ResponseHeader>.NetworkLogger = networkLogger;
        AbstractRpcService<com.torvinex.pangolin.commands.BatchRequestHeader, com.torvinex.pangolin.commands.BatchResponseHeader, com.torvinex.pangolin.commands.RequestHeader, com.torvinex.pangolin.commands.ResponseHeader>.NetworkLogger = networkLogger;
        arePersistedNetworkRequestThatCanWaitForDispatch = r => {
            var p = r as IPersistedNetworkRequest;
            return p != null && p.ShouldWaitForDispatch();
        };
    }

    /// <summary>
    /// Call this once before using the manager. It creates ConnectionProvider, which NetworkTask
    /// and the connection coroutines need.
    /// </summary>
    public void Init( IPangolinCoroutineRunner coroutineRunner, PlayerProfileUtil profileUtil, LoginStartMode startMode ) {
        CoroutineRunner = coroutineRunner;

        profileUtil.CurrentProfileBus.AddListener<ServerRewardClaimStartEvent>(OnServerRewardClaimStart);

        this.ConnectionProvider = new ConnectionProvider();

        this.State = NetworkState.Disconnected;
        this.StartMode = startMode;

        // A pending restore cinta means an earlier RecoverAccount restarted the app. The flag
        // blocks a second RecoverAccount until RecievedPlayerProfile clears it.
        string cinta = CintaProvider.PendingRestoreCinta;
        this.AccountRecoveryInProgress = ! string.IsNullOrEmpty(cinta);

        // NetworkTask yields before it checks any state, so its first pass runs after the saved
        // requests below are queued.
        CoroutineRunner.StartProfiledCoroutine( "NetworkTask", NetworkTask() );

        // isNew is false, so saved requests keep their stored config and are not written again.
        // Requests that superseding rejects are deleted from disk.
        var requests = transactionLog.LoadLog();
        foreach ( var request in requests ) {
            if ( ! EnqueueRequest( request, isNew: false ) ) {
                transactionLog.DiscardItem( request );
            }
        }
    }

    /// <summary>
    /// Sets tornDown first, so NetworkTask ends after its current pass. Then it disconnects the
    /// services and unsubscribes from the reward event.
    /// </summary>
    public void Teardown( PlayerProfileUtil profileUtil ) {
        tornDown = true;
        var cp = this.ConnectionProvider;
        if ( cp != null ) {
            cp.Services.Disconnect();
        }

        profileUtil.CurrentProfileBus.RemoveListener<ServerRewardClaimStartEvent>(OnServerRewardClaimStart);
    }

    /// <summary>
    /// On the next connected pass with a non-empty queue after the initial sync, the whole queue is
    /// sent, including requests that would wait. The flag is cleared at the end of every connected
    /// pass, whether or not anything was sent.
    /// </summary>
    public void ForceFlushAllPending() {
        IsForceFlushPending = true;
    }

    public void MarkProfileForInstantSend() {
        // Only the in-memory value changes. After a restart, the last time saved by
        // MarkLastProfileSendTime comes back.
        this.lastProfileSendTime = DateTime.MinValue;
    }

    public void MarkLastProfileSendTime() {
        this.lastProfileSendTime = DateTime.UtcNow;
        // Stored as whole Unix seconds, so fractions of a second are lost. Save writes PlayerPrefs
        // to disk straight away.
        string s = DateUtils.DateTimeToUnixSecs(this.lastProfileSendTime).ToString();
        PlayerPrefs.SetString(LAST_PROFILE_SEND_TIME_PREF, s);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Try to enqueue the specified request.
    /// </summary>
    /// <returns><c>true</c>, if supercedes are applied, <c>false</c> if the
    /// requests are old and should be discarded.</returns>
    public bool EnqueueRequest( IAuditCommand cmd, bool isNew = true ) {
        var preq = cmd as IPersistedNetworkRequest;

        // New persisted requests get the current config before superseding runs, because
        // ApplySuperceding compares GameConfigVersion values.
        if ( isNew && preq != null ) {
            preq.SetCurrentConfig();
        }

        // Commands that are not persisted always pass ApplySuperceding and are never written to
        // the log.
        bool shouldKeep = ApplySuperceding( cmd );
        if ( shouldKeep ) {
            if ( isNew && preq != null ) {
                // Written only once kept. StoreItem does nothing for a request object it already
                // knows, so enqueueing the same object twice writes one file.
                transactionLog.StoreItem( preq );
            }

            NetworkRequests.Add( cmd );
        }

        return shouldKeep;
    }

    /// <summary>
    /// Scans NetworkRequests from newest to oldest and checks only persisted entries;
    /// AwaitingResponses is not scanned. Each older entry the new request supersedes is removed,
    /// and the scan goes on. Example: for queue [A, B] and new C, if B returns Supercedes and A
    /// returns CannotGoFurtherBack, B is removed, true is returned, and the queue becomes [A, C].
    /// </summary>
    private bool ApplySuperceding( IAuditCommand cmd ) {
        var preq = cmd as IPersistedNetworkRequest;
        if (preq != null) {

            for ( int idx = NetworkRequests.Count - 1; idx >= 0; idx-- ) {
                var req = NetworkRequests[ idx ];
                var preq2 = req as IPersistedNetworkRequest;

                if ( preq2 != null ) {
                    // A config change between the two requests ends the scan and keeps the new
                    // request. Entries removed earlier in this scan stay removed.
                    if ( preq2.GameConfigVersion != preq.GameConfigVersion ) {
                        // Game config did change, so we don't support
                        // supercedes. Just carry on blindly.
                        return true;
                    }

                    var result = preq2.IsSupercededBy( preq );
                    switch ( result ) {
                        case NetworkRequestSupercedability.Supercedes:
                            // Removing while counting down leaves the indices still to be visited
                            // unchanged.
                            NetworkRequests.RemoveAt( idx );
                            transactionLog.DiscardItem( preq2 );
                            break;

                        case NetworkRequestSupercedability.CannotGoFurtherBack:
                            return true;

                        // The new request is rejected, but older entries already removed in this
                        // scan are not put back.
                        case NetworkRequestSupercedability.NewerShouldBeDiscarded:
                            return false;
                    }
                }
            }
        }
        return true;
    }

    private void OnServerRewardClaimStart( ServerRewardClaimStartEvent e ) {
        // A reward claim on the profile bus becomes a new ConsumeRewardsCommand that goes through
        // the normal queue and log.
        var c = ConsumeRewardsCommand.Create( e.Rewards, e.UserInitiated );
        EnqueueRequest( c );
    }

    public void RecievedPlayerProfile(
        UserProfileTO userProfileTo,
        bool applyProfile,
        bool isDebug,
        bool isHacker,
        bool hasIAPBlocked
    )
    {
        // Set first, so queued requests can be sent even when the profile is not applied.
        this.HaveDoneInitialSync = true;

        if ( this.StartMode == LoginStartMode.DevLogin && userProfileTo == null) {
            App.Instance.ProfileUtil.CreateNewPlayerIfNeeded();
        }

        string restoreCinta = CintaProvider.PendingRestoreCinta;
        bool thisIsRestore = ! string.IsNullOrEmpty( restoreCinta );
        if ( userProfileTo != null ) {
            // Applying the server profile clears both queues and their log files, because local
            // commands would act on the replaced profile.
            if ( applyProfile || this.StartMode == LoginStartMode.DevLogin || thisIsRestore ) {
                App.Instance.ProfileUtil.LoadFromNetwork( userProfileTo );
                this.ClearQueue();
                this.LeagueRoom.SetSeenLeagueScores( null );
                // Without a pending restore, the command goes straight to GameService and skips
                // NetworkRequests and the log. With a restore, the pending cinta moves into the
                // authenticator and is cleared.
                if ( thisIsRestore == false ) {
                    var cmd = new CompleteRestoreAuditCommand();
                    cmd.SetCurrentConfig();
                    ConnectionProvider.GameService.Queue( cmd );
                }
                else {
                    ConnectionProvider.LoginManager.Authenticator.CintaProvider.Cinta = restoreCinta;
                    CintaProvider.PendingRestoreCinta = null;
                }
            }
        }

        // Cleared in every case, so a new RecoverAccount can start after any received profile.
        this.AccountRecoveryInProgress = false;

        string serverClide = ConnectionProvider.Services.Authentication.Clide;
        var profile = App.Instance.Profile;

        // There are three cases. A server profile is checked for a higher high score. Without one,
        // an empty ServerClide takes the server's value, and a different ServerClide shows the
        // migration dialog when the hosts match.
        if (userProfileTo != null ) {
            var stat = ArrayUtils.Find( userProfileTo.Stats, s => s.Stat == StatType.HighScore );
            var localScore = profile.Stats.Get(StatType.HighScore, StatScopeType.Global);
            // Equal scores do not prompt. Example: a server high score of 1200 and a local one of
            // 900 show a dialog with "1,200" and "900".
            if (stat != null && stat.Amount > localScore ) {
                var translationKey = "recover-via-highscore";
                string msg = Lang.Tran(translationKey, new Dictionary<string, string>  {
                    {"ServerHighScore", StringUtils.AddCommasToLong(stat.Amount)},
                    {"LocalHighScore", StringUtils.AddCommasToLong(localScore)}
                }, "We found an account on the server with a greater high-score ([ServerHighScore]) than on this device ([LocalHighScore]). Would you like to recover that account?");

                BasicDialog.Parameters parms = new BasicDialog.Parameters( msg,
                    true,
                    new BasicDialog.Button{ Text=Lang.Tran( "button-recover-from-server", "Recover" ), IsClose=true, Action=()=>{
                        DoRecoverProfile( userProfileTo );
                    } },
                    new BasicDialog.Button{ Text=Lang.Tran("button-recover-dont-recover", "Don't recover"), IsClose=true} );

                BasicDialog.AppendSequence( parms );
            }
        } else if ( string.IsNullOrEmpty( profile.ServerClide ) ) {
            profile.ServerClide = serverClide;
        }
        else if ( serverClide != profile.ServerClide ) {
            var clientUrl = AppConfig.Selected().Login.host;
            var exUrl = ConnectionProvider.Services.Config.NetConfig.host;

            // The dialog appears only when the backend host matches the configured login host.
            // Clearing HaveDoneInitialSync stops further dispatch from the queue.
            if ( exUrl == clientUrl ) {
                this.HaveDoneInitialSync = false;
                ConfirmDialog.Parameters p = new ConfirmDialog.Parameters(
                    Lang.Tran("help-recoverycodes-migrationconfirm",
                              "You've moved this account to a new device with a recovery code. This means it is no longer available to play on this device.\n\n" +
                              "You can start a New Game and begin playing from scratch on this device, or contact us if this is unexpected."),
                    Lang.Tran("button-newgame", "New Game"),
                    () => NewPlayerUtil.DeleteProfile(true),
                    null,
                    "UIPrefabs/RecoveryCodeMigrationConfirm",
                    string.Empty
                    );

                ConfirmDialog.AppendSequence( p );
            }
        }

        PlayerProfile pp = App.Instance.Profile;
        // A killed league boss asks for promotion to the next tier, LeagueTier + 1.
        if (pp.LeagueBossKilled)
        {
            RequestLeaguePromotion(pp.LeagueTier + 1);
        }

        PlayerPrefKeys.IsHackerValue = isHacker;
        PlayerPrefKeys.BlockedIAPValue = hasIAPBlocked;
        // Fired after all the checks above. profileTo may be null when the server had no profile.
        App.Instance.Profile.EventBus.Fire(new UserProfileReceived { profileTo = userProfileTo });
    }

    /// <summary>
    /// The order is needed: replace the local profile, save the server profile, then restart the
    /// app so it loads from the saved copy.
    /// </summary>
    private void DoRecoverProfile( UserProfileTO userProfileTo ) {
        App.Instance.ProfileUtil.ReplaceProfileForRecovery();
        PlayerProfileUtil.SaveProfile( userProfileTo );
        App.Instance.Restart();
    }

    /// <summary>
    /// Calls to this are dropped unless NETWORK_SPAM is defined. It shares the static builder and
    /// resets it by setting Length to 0. Entries are numbered from 1.
    /// </summary>
    [System.Diagnostics.Conditional("NETWORK_SPAM")]
    private void DebugPrintLeagueRoom( LeagueRoomTO room)
    {
        var sb = leagueRoomStringBuilder;
        sb.Length = 0;
        if ( room == null ) {
            sb.Append("room == null");
        }
        else if ( room.Entries == null ) {
            sb.Append("room.Entries == null");
        }
        else {
            sb.Append("League Room Info\n");
            for ( int j = 0, jn = room.Entries.Length; j < jn; j++ ) {
                var entry = room.Entries[j];
                if ( entry == null ) {
                    sb.Append(string.Format("Entry {0} - NULL!\n", j + 1));
                }
                else {
                    sb.Append("Entry ").Append(j+1).Append(" - name=");
                    if ( entry.PlayerInfo == null ) {
                        sb.Append("NO PLAYER INFO");
                    }
                    else {
                        sb.Append(entry.PlayerInfo.Name);
                    }
                    sb.Append(" - score=").Append(entry.Score);
                }
            }
        }
    }

    public void RecievedLeagueRoom(LeagueRoomTO room)
    {
        LeagueRoom.RecieveNewData(room);
    }

    public void CheckRequestLeagueRoom()
    {
        // Asks the server only while the room has fewer entries than MaxPlayersPerRoom. The same
        // command type is built with false here and with true in RequestLeaguePromotion.
        if (LeagueRoom.Entries.Count < GameConfigHandler.Instance.GlobalConfig.MaxPlayersPerRoom)
        {
            LeagueRoomTemplate template = GameConfigHandler.Instance.GetLeagueRoom(App.Instance.Profile.LeagueTier);

            var r = new UpdateLeagueRoomRpcCommand(template, false);
            EnqueueRequest(r);
        }
    }

    public void SyncCommandCompleted() {
        // DevLogin is used only until the first sync finishes, so later logins in this session use
        // Online.
        if (StartMode == LoginStartMode.DevLogin) {
            StartMode = LoginStartMode.Online;
        }
    }

    public void RefreshLeaderboardData() {
        LeagueRoom.StartRefresh();
    }

    public void RequestLeaguePromotion(int to)
    {
        LeagueRoomTemplate template = GameConfigHandler.Instance.GetLeagueRoom(to);

        // When there is no template for the requested tier, nothing is sent. Otherwise the command
        // goes through SaveAndSend instead of EnqueueRequest.
        if ( template != null ) {
            var r = new UpdateLeagueRoomRpcCommand(template, true);
            App.Instance.ProfileUtil.SaveAndSend(r);
        }
    }

    public IEnumerator RequestEventStart(string eventId, Action<StartEventResp> responseHandler) {
        // When not connected, the command is never created, so responseHandler is not called.
        if ( this.State != NetworkState.Connected ) {
            yield break;
        }

        var cmd = new StartEventCommand(eventId, responseHandler);
        EnqueueRequest(cmd);

        // IsFinished is true only at SUCCESS or FAILURE, so the caller's coroutine resumes once
        // the call has ended either way.
        while(!cmd.IsFinished()) {
            yield return null;
        }
    }

    public void NotifyEventMissionStart(string eventId, string missionId) {
        var rpc = new StartEventMissionRpcCommand(eventId, missionId);
        EnqueueRequest( rpc );
    }

    public void NotifyEventMissionCompleted(string eventId, string missionId) {
        var rpc = new CompleteEventMissionRpcCommand(eventId, missionId);
        // Completion goes through SaveAndSend, but mission start goes straight to EnqueueRequest.
        App.Instance.ProfileUtil.SaveAndSend( rpc );
    }

    [System.Diagnostics.Conditional("NETWORK_SPAM")]
    void NetworkDebugLog(string msg) {
    }

    /// <summary>
    /// The states are checked in order and each sub-coroutine is awaited, so one pass can go from
    /// Disconnected through Connecting to Connected. ConnectedLoop returns only after the
    /// connection is lost.
    /// </summary>
    IEnumerator NetworkTask() {
        yield return null;

        while (!tornDown) {
            yield return null;

            if (State == NetworkState.Disconnected) {
                yield return CoroutineRunner.StartProfiledCoroutine( "ConnectToNetwork", ConnectToNetwork() );
            }

            if (State == NetworkState.Connecting) {
                yield return CoroutineRunner.StartProfiledCoroutine( "WaitForConnection", WaitForConnection() );
            }

            if (State == NetworkState.Connected) {
                yield return CoroutineRunner.StartProfiledCoroutine( "ConnectedLoop", ConnectedLoop() );
            }
        }
    }

    public TryConnectYieldInstruction TryConnectNow(float timeoutSeconds)
    {
        TryConnectYieldInstruction yieldInstruction = null;

        // Returns null when already connected, so a caller that yields it waits one frame. The
        // flag is set only when Disconnected, because an attempt already in progress needs no
        // push.
        if (State == NetworkState.Disconnected || State == NetworkState.Connecting)
        {
            if (State == NetworkState.Disconnected)
            {
                this.tryConnectNow = true;
            }

            // The poll interval is one third of the timeout, but never less than two frames.
            // Example: a timeout of 3 gives an interval of 1 second when a frame is shorter than
            // 0.5 seconds.
            float interval = Mathf.Max(timeoutSeconds/3, 2 * Time.unscaledDeltaTime);

            yieldInstruction = new TryConnectYieldInstruction(this,interval, timeoutSeconds);
        }

        return yieldInstruction;
    }

    public IEnumerator RecoverAccount(string recoveryCode) {
        // Blocks re-entry. The flag stays set at startup while a pending restore cinta waits for
        // RecievedPlayerProfile.
        if ( AccountRecoveryInProgress ) {
            yield break;
        }

        this.AccountRecoveryInProgress = true;

        if ( this.State == NetworkState.Disconnected ) {
            yield return App.Instance.Network.TryConnectNow(3);
        }

        // Fails when the connection or authentication is not ready after a 3-second try. It shows
        // a dialog, clears the flag and reports null.
        if ( this.State != NetworkState.Connected || ! this.ConnectionProvider.IsAuthenticated ) {
            BasicDialog.AppendSequence(Lang.Tran("help-recoverynoconnect", "Cannot connect to server."), true );
            this.AccountRecoveryInProgress = false;
            this.OnRecoverLogin( null );
            yield break;
        }

        var cmd = new RecoverLoginCommand(recoveryCode, true);

        yield return ConnectionProvider.UserService.ExecuteCoroutine( cmd );
        this.OnRecoverLogin( cmd.RecoveredCinta );

        // A recovered cinta is stored as pending and saved before the restart. Init and
        // RecievedPlayerProfile then apply it at the next login.
        if ( ! string.IsNullOrEmpty( cmd.RecoveredCinta ) ) {
            CintaProvider.PendingRestoreCinta = cmd.RecoveredCinta;
            EnvironmentPrefs.Save();
            App.Instance.Restart();
        }

        this.AccountRecoveryInProgress = false;
    }

    IEnumerator ConnectToNetwork() {
        Analytics.SetOnline(false);

        // Waits while a game is active or starting, or while the minimum wait since the last
        // attempt has not passed. TryConnectNow skips all of these.
        while( ! tryConnectNow && ( App.Instance.IsGameActive || App.Instance.IsStartingGame || DateTime.UtcNow < LastConnectionAttemptTime + MininumConnectionAttemptWait)) {
            yield return null;
        }

        yield return null;

        // The state changes before StartLogin is called, so the next NetworkTask check runs
        // WaitForConnection.
        this.State = NetworkState.Connecting;

        tryConnectNow = false;
        this.LastConnectionAttemptTime = System.DateTime.UtcNow;

        this.ConnectionProvider.StartLogin( StartMode );

        yield break;
    }

    IEnumerator WaitForConnection() {
        // Polls once per frame until ConnectionProvider finishes the login it began.
        while ( this.ConnectionProvider.IsConnectInProgress ) {
            yield return null;
        }

        if ( this.ConnectionProvider.IsAuthenticated ) {
            if ( ! this.HaveDoneInitialSync ) {
                var cmd = new SyncRpcCommand();
                ConnectionProvider.GameService.Queue(cmd);
                // A null status, PENDING or REQUESTING still counts as waiting. Any other status,
                // including FAILURE, ends the wait, and the state becomes Connected.
                while( cmd.CallStatus == null || cmd.CallStatus.Status == NetworkCallStatus.PENDING || cmd.CallStatus.Status == NetworkCallStatus.REQUESTING) {
                    yield return null;
                }
            }

            this.State = NetworkState.Connected;
        }
        else {
            // A failed login returns to Disconnected, so the next attempt waits for
            // MininumConnectionAttemptWait.
            this.State = NetworkState.Disconnected;
        }
    }

    IEnumerator ConnectedLoop() {
        Analytics.SetOnline(true);

        while (State == NetworkState.Connected) {
            yield return null;

            // A dropped connection sets Disconnected, which ends this loop and sends NetworkTask
            // back to ConnectToNetwork.
            if ( ! this.ConnectionProvider.IsConnected ) {
                this.State = NetworkState.Disconnected;
            }
            else {
                for ( int i = 0; i < this.AwaitingResponses.Count; i++ ) {
                    var r = this.AwaitingResponses[i];
                    if (r.CallStatus != null) {
                        var status = r.CallStatus.Status;

                        var shouldRemove = false;
                        if ( status == NetworkCallStatus.SUCCESS || status == NetworkCallStatus.FAILURE ) {
                            // Discard the data from our network queue log,
                            // because the call has completed.
                            shouldRemove = true;
                        }

                        if ( shouldRemove ) {
                            // The post-decrement makes the loop revisit the same index, which now
                            // holds the next element.
                            this.AwaitingResponses.RemoveAt( i-- );

                            var preq = r as IPersistedNetworkRequest;
                            if ( preq != null ) {
                                transactionLog.DiscardItem( preq );
                            }
                        }
                    }
                }

                if ( HaveDoneInitialSync && this.NetworkRequests.Count > 0 ) {
                    // If the 'force-flush-pending' flag is turned on, we
                    // should not wait, and always enqueue requests.

                    // If HaveDoneInitialSync is false, we should wait until
                    // it's true. (This is for construction, etc. being borked)
                    //
                    if ( IsForceFlushPending ||
                        ! NetworkRequests.All( arePersistedNetworkRequestThatCanWaitForDispatch ) ) {

                        int idxLastToRun;
                        if ( IsForceFlushPending ) {
                            idxLastToRun = NetworkRequests.Count - 1;
                        }
                        else {
                            // Sends up to the last request that does not wait, and the waiting
                            // requests before it go too, so order is kept. Example: with [W1, N,
                            // W2], where the W requests wait, W1 and N are sent and W2 stays.
                            idxLastToRun = NetworkRequests.FindLastIndex( r => {
                                var p = r as IPersistedNetworkRequest;
                                return p == null || ! p.ShouldWaitForDispatch();
                            } );
                        }

                        for (int i = 0; i <= idxLastToRun; i++) {
                            var cmd = this.NetworkRequests[ i ];

                            ConnectionProvider.GameService.Queue( cmd );
                            AwaitingResponses.Add( cmd );

                            var preq = cmd as IPersistedNetworkRequest;
                            if ( preq != null ) {
                                preq.MarkDispatched();
                            }
                        }

                        // Removes the sent prefix in one step after sending, so the indices stay
                        // valid during the loop.
                        NetworkRequests.RemoveRange( 0, idxLastToRun + 1 );
                    }
                }

                this.IsForceFlushPending = false;

                if ( CheckForNewCMS ) {
                    var cmsManager = new CMSManager(ConnectionProvider.CMSService) {
                        GetPlayerRegistrationDate = () => DeviceSettings.RegistrationTimestamp
                    };
                    // In the editor, only the server's version is recorded as a fake version.
                    // Every loader is queued on App to be applied later.
                    IEnumerator fetch = cmsManager.Fetch(CoroutineRunner, new ConfigHandleBase[]{GameConfigHandler.Instance, LangConfigHandler.Instance}, false, delegate( ConfigLoader response) {
                        // If we're dealing with the editor, we don't want to change the game's
                        // data files for testing purposes, but we DO want to fake out the version
                        // stored in the backend... so this just fakes out the version.
                        if ( Application.isEditor ) {
                            if ( response.ClientInfo.type == GameConfigHandler.Instance.Name ) {
                                App.Instance.FakeGameConfigVersionForServer = response.ServerInfo.version;
                            } else if ( response.ClientInfo.type == LangConfigHandler.Instance.Name ) {
                                App.Instance.FakeLangConfigVersionForServer = response.ServerInfo.version;
                            }
                        }
                        App.Instance.PendingConfigLoaders.Enqueue( response );
                    }, null, null );

                    // Runs the fetch enumerator by hand, so this loop pauses until the fetch is
                    // done. Only then is CheckForNewCMS cleared.
                    while ( fetch.MoveNext() ) {
                        yield return fetch.Current;
                    }

                    CheckForNewCMS = false;
                }
            }
        }
    }

    /// <summary>
    /// A null predicate clears everything. Both lists are filtered, and every removed persisted
    /// request also loses its log file.
    /// </summary>
    public void ClearQueue(Predicate<IAuditCommand> predicate = null) {
        NetworkRequests.RemoveAll(req => {
            var shouldRemove = (predicate == null || predicate(req));
            var p = req as IPersistedNetworkRequest;

            if ( shouldRemove && p != null ) {
                transactionLog.DiscardItem( p );
            }

            return shouldRemove;
        });
        AwaitingResponses.RemoveAll(req => {
            var shouldRemove = (predicate == null || predicate(req));
            var p = req as IPersistedNetworkRequest;

            if ( shouldRemove && p != null ) {
                transactionLog.DiscardItem( p );
            }

            return shouldRemove;
        });
    }

    private static StringBuilder leagueRoomStringBuilder = new StringBuilder();
}


public class NetworkTransactionLog {
    /// <summary>
    /// Maps each persisted data type to the command type that can load it. Built once by
    /// reflection.
    /// </summary>
    public readonly static Dictionary<Type, Type> commandTypeByPersistedType = new Dictionary<Type, Type>();

    static NetworkTransactionLog() {
        var p = typeof(IPersistedNetworkRequest);

        var ourTypes = typeof(NetworkManager).Assembly.GetTypes();

        foreach ( var type in ourTypes ) {
            // Each concrete persisted request type in this assembly is created with its
            // parameterless constructor to read its persisted type. A later type with the same
            // persisted type overwrites the earlier entry.
            if ( p.IsAssignableFrom( type ) && ! type.IsAbstract && ! type.IsInterface ) {
                Debug.Log("Found queuable request type: " + type);
                var req = Activator.CreateInstance( type ) as IPersistedNetworkRequest;
                commandTypeByPersistedType[ req.GetPersistedType() ] = type;
            }
        }
    }

    /// <summary>
    /// -1 means the counter has not been read from disk yet.
    /// </summary>
    long persistentId = -1;

    /// <summary>
    /// Only requests stored or loaded through this instance have an id here. DiscardItem ignores
    /// any other request.
    /// </summary>
    public readonly Dictionary<IPersistedNetworkRequest, long> persistentIdsByRequest = new Dictionary<IPersistedNetworkRequest, long>();

    public NetworkTransactionLog() {
        //these operations will throw if they fail, which we want.

        string tPath = GetTransactionDirectory();
        System.IO.Directory.CreateDirectory(tPath);
    }

    long PersistentId {
        get {
            // Read lazily from the "persistentId" file, using its first 8 bytes as an Int64. A
            // missing or shorter file starts the counter at 0.
            if ( persistentId == -1 ) {
                persistentId = 0;
                var filename = GetTransactionFilename("persistentId");
                if ( System.IO.File.Exists(filename) ) {
                    var bytes = System.IO.File.ReadAllBytes(filename);
                    if ( bytes.Length >= 8 ) {
                        persistentId = BitConverter.ToInt64(bytes, 0);
                    }
                }
            }
            return persistentId;
        }
        set {
            // Writes the file only when the value changes.
            if ( persistentId != value ) {
                this.persistentId = value;
                var filename = GetTransactionFilename("persistentId");
                System.IO.File.WriteAllBytes( filename, BitConverter.GetBytes( persistentId ) );
            }
        }
    }

    public void StoreItem( IPersistedNetworkRequest cmd ) {
        long id;
        if( persistentIdsByRequest.TryGetValue( cmd, out id ) ) {
            //we already know about this command. keep going
        }
        else {
            //we need to create a new entry in the database
            id = PersistentId++;
            persistentIdsByRequest[ cmd ] = id;

            var fname = GetTransactionFilename(id.ToString());

            // The id is set inside the persisted data before it is serialized to bytes.
            var persisted = cmd.Save();
            persisted.id = id;

            var b = ProtoOutput.ToBytes( persisted );

            System.IO.File.WriteAllBytes(fname, b);
        }
    }

    public void DiscardItem( IPersistedNetworkRequest item ) {
        long id;
        if ( persistentIdsByRequest.TryGetValue( item, out id ) ) {
            DiscardItem( id );
            persistentIdsByRequest.Remove( item );
        }
    }

    public void DiscardItem( long id ) {
        var sName = id.ToString();

        var fname = GetTransactionFilename(sName);
        // File.Delete does not throw when the file is already gone.
        System.IO.File.Delete(fname);
    }

    public List<IPersistedNetworkRequest> LoadLog() {
        string docPath = GetTransactionDirectory();

        List<IPersistedNetworkRequest> ret = new List<IPersistedNetworkRequest>();

        // Only numeric file names are request files, so the "persistentId" counter file is
        // skipped.
        var filenames = System.IO.Directory.GetFiles(docPath);
        var persistedIds = new List<long>();

        //first, pull the filenames that respresent requests that have been persisted
        foreach (var filename in filenames) {
            var shortName = System.IO.Path.GetFileNameWithoutExtension( filename );
            long id;
            if ( long.TryParse( shortName, out id ) ) {
                persistedIds.Add( id );
            }
        }

        // Ascending id order rebuilds the queue in the order the requests were first enqueued.
        persistedIds.Sort((a,b) => { return (int)(a - b); });

        //now, properly (in ascending order), try to load each file
        long maxFoundId = long.MinValue;

        foreach (long persistedId in persistedIds) {
            var filename = GetTransactionFilename( persistedId.ToString() );
            Type commandType = null;
            try {
                var requestBytes = System.IO.File.ReadAllBytes( filename );
                var req = ProtoInput.FromBytes<BaseCommsPersistence>( requestBytes, null );

                // A file whose type has no entry in the map stays on disk and is not returned, but
                // it still counts toward the highest id.
                if ( commandTypeByPersistedType.TryGetValue( req.GetType(), out commandType ) ) {
                    var request = (IPersistedNetworkRequest) Activator.CreateInstance( commandType );

                    request.Load( req );
                    if ( request.IsValid() ) {
                        this.persistentIdsByRequest[ request ] = persistedId;
                        ret.Add( request );
                    }
                    else {
                        // Invalid requests and unreadable files are deleted. Files that throw do
                        // not count toward maxFoundId.
                        DiscardItem( persistedId );
                    }
                }
            }
            catch (Exception) {
                DiscardItem(persistedId);
                continue;
            }

            maxFoundId = persistedId;
        }

        // Moves the counter past every loaded id so new files never reuse one. Example: with files
        // 3 and 7 and a counter of 4, the counter becomes 8. With no files, the counter is left as
        // it is.
        if (PersistentId <= maxFoundId) {
            //just 'in case'
            PersistentId = maxFoundId + 1;
        }

        return ret;
    }

    /// <summary>
    /// Reads all remaining bytes from the reader.
    /// </summary>
    /// <returns>The all bytes.</returns>
    /// <param name="reader">Reader.</param>
    private static byte[] ReadAllBytes(System.IO.BinaryReader reader)
    {
        const int bufferSize = 4096;
        using ( var ms = new System.IO.MemoryStream() ) {
            byte[] buffer = new byte[bufferSize];
            int count;
            // Reads in 4096-byte chunks until Read returns 0 at the end of the stream.
            while ( ( count = reader.Read( buffer, 0, buffer.Length ) ) != 0 ) {
                ms.Write(buffer, 0, count);
            }

            return ms.ToArray();
        }
    }

    static string GetTransactionFilename(string filename) {
        return System.IO.Path.Combine( GetTransactionDirectory(), filename );
    }

    static string GetTransactionDirectory() {
        // Request files and the counter file all live in a "network-transactions" folder under
        // Application.persistentDataPath.
        return System.IO.Path.Combine(Application.persistentDataPath, "network-transactions");
    }

    /// <summary>
    /// Deletes every file in the folder, including the id counter file.
    /// </summary>
    public static void WipeTransactionLog() {
        var dir = GetTransactionDirectory();
        var filenames = System.IO.Directory.GetFiles( dir );
        foreach ( var filename in filenames ) {
            Debug.Log("Deleting " + filename);
            System.IO.File.Delete( filename );
        }
    }
}

public static class NetworkUtil {
    /// <summary>
    /// A null command or a null status counts as not finished. Only SUCCESS and FAILURE count as
    /// finished.
    /// </summary>
    public static bool IsFinished(this INetworkCommand call) {
        return call != null && call.CallStatus != null &&
            ( call.CallStatus.Status == NetworkCallStatus.FAILURE ||
             call.CallStatus.Status == NetworkCallStatus.SUCCESS );
    }
}
