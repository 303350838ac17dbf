/*
 * Registers the analytics event schemas this game adds to the common set. InitSchema first lets
 * the base class fill EventSchemas and then appends one EventSchema per event name. Each schema
 * chains AddAll for shared parameter group configs and Add for named groups such as client,
 * session, application and attributes. A group's keys come either from a parameter class's All
 * array or from literal keys. Most schemas share the same root, client, hand-listed session and
 * application groups and differ only in their attributes source. The three race events use the
 * shared session group config instead, and app.crash has no attributes group.
 */
using System.Linq;

public class PangolinObjectSchemaMapper : CommonObjectSchema
{
    /// <summary>
    /// Runs the base registration before adding these schemas, so the common schemas and these ones
    /// sit in the same EventSchemas collection.
    /// </summary>
    protected override void InitSchema()
    {
        base.InitSchema();

        // race.end takes its root and session groups from the shared group config instances
        // through AddAll, not from keys listed by hand. Its attributes come from
        // RaceParameters.All.
        EventSchemas.Add(
            new EventSchema("race.end")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.SessionParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("attributes", PangolinAnalyticEvents.RaceParameters.All)
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
        );

        // race.collect has the same group set as race.end but takes its attributes from
        // InGamePurchaseParameters. Here the attributes group is added after the application
        // group, not before it.
        EventSchemas.Add(
            new EventSchema("race.collect")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.SessionParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InGamePurchaseParameters.All)
        );

        // race.death uses RaceParameters attributes like race.end, but adds the application group
        // before attributes, in the same order as race.collect.
        EventSchemas.Add(
            new EventSchema("race.death")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.SessionParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.RaceParameters.All)
        );

        // From here on, the session group lists only session:session_id and session:start_time by
        // hand instead of using the shared session group config. ig.purchase takes its attributes
        // from InGamePurchaseParameters.
        EventSchemas.Add(
            new EventSchema("ig.purchase")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InGamePurchaseParameters.All)
        );

        // mission.start is the first of three mission events that share one layout with
        // MissionsParameters attributes. Editing MissionsParameters.All changes the schema of all
        // three.
        EventSchemas.Add(
            new EventSchema("mission.start")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.MissionsParameters.All)
        );

        // mission.complete is laid out exactly like mission.start, so the two differ only in their
        // event name.
        EventSchemas.Add(
            new EventSchema("mission.complete")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.MissionsParameters.All)
        );

        // mission.claimed is the third event built on MissionsParameters.All, with the same
        // client, session and application groups as the other two.
        EventSchemas.Add(
            new EventSchema("mission.claimed")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.MissionsParameters.All)
        );

        // tutorial.progress follows the standard layout, with its attributes taken from
        // TutorialParameters.All.
        EventSchemas.Add(
            new EventSchema("tutorial.progress")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.TutorialParameters.All)
        );

        // user.properties is built like the other events and takes its attributes from
        // UserPropParameters.All.
        EventSchemas.Add(
            new EventSchema("user.properties")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.UserPropParameters.All)
        );

        // The attributes group is one array: InGamePurchaseParameters.All followed by
        // RewardsParameters.All, joined with LINQ Concat and ToArray. Concat keeps duplicates, so
        // a key found in both arrays appears twice.
        EventSchemas.Add(
            new EventSchema("reward.receive")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InGamePurchaseParameters.All.Concat(PangolinAnalyticEvents.RewardsParameters.All).ToArray())
        );

        // ad.offer is the first of three ad events that take their attributes from
        // AdParameters.All.
        EventSchemas.Add(
            new EventSchema("ad.offer")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AdParameters.All)
        );

        // ad.start has the same groups as ad.offer, so a change to AdParameters.All reaches both.
        EventSchemas.Add(
            new EventSchema("ad.start")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AdParameters.All)
        );

        // ad.complete is the last of the three AdParameters events and matches ad.offer and
        // ad.start group for group.
        EventSchemas.Add(
            new EventSchema("ad.complete")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AdParameters.All)
        );

        // app.view follows the standard layout with AppViewParameters.All as its attributes.
        EventSchemas.Add(
            new EventSchema("app.view")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AppViewParameters.All)
        );

        // app.crash is the only schema here with no attributes group, so it carries just the root,
        // client, session and application groups.
        EventSchemas.Add(
            new EventSchema("app.crash")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
        );

        // iap.attempt is the first of several events below that take their attributes from
        // InAppPurchaseParameters.All.
        EventSchemas.Add(
            new EventSchema("iap.attempt")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InAppPurchaseParameters.All)
        );
        // iap.success has the same groups as iap.attempt, including the InAppPurchaseParameters
        // attributes.
        EventSchemas.Add(
            new EventSchema("iap.success")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InAppPurchaseParameters.All)
        );
        // iap.deferred has the same layout as iap.attempt and iap.success.
        EventSchemas.Add(
            new EventSchema("iap.deferred")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InAppPurchaseParameters.All)
        );

        // config.change also takes its attributes from InAppPurchaseParameters.All, so it shares
        // its schema shape with the iap events.
        EventSchemas.Add(
            new EventSchema("config.change")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InAppPurchaseParameters.All)
        );

        // applemusicsync.success is another event whose attributes come from
        // InAppPurchaseParameters.All, with the standard client, session and application groups.
        EventSchemas.Add(
            new EventSchema("applemusicsync.success")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InAppPurchaseParameters.All)
        );

        // deeplinkredeem.success takes its attributes from DeeplinkParameters.All, which it shares
        // with deeplinkhandled.success below.
        EventSchemas.Add(
            new EventSchema("deeplinkredeem.success")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.DeeplinkParameters.All)
        );
        // deeplinkhandled.success has the same groups as deeplinkredeem.success and differs only
        // in its event name.
        EventSchemas.Add(
            new EventSchema("deeplinkhandled.success")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.DeeplinkParameters.All)
        );

        // bundle.start takes its attributes from InAppPurchaseParameters.All, like the iap events.
        EventSchemas.Add(
            new EventSchema("bundle.start")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InAppPurchaseParameters.All)
        );
        // ig.insufficient takes its attributes from InGamePurchaseParameters.All, the same source
        // as ig.purchase and race.collect.
        EventSchemas.Add(
            new EventSchema("ig.insufficient")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.InGamePurchaseParameters.All)
        );
        // music.interrupt follows the standard layout with MusicParameters.All as its attributes.
        EventSchemas.Add(
            new EventSchema("music.interrupt")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.MusicParameters.All)
        );

        // alliance.create is the first of nine alliance events that use the same layout with
        // AllianceParameters.All as attributes, so one edit there changes all nine.
        EventSchemas.Add(
            new EventSchema("alliance.create")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );

        // alliance.join has the same groups as alliance.create.
        EventSchemas.Add(
            new EventSchema("alliance.join")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );

        // alliance.joinrequest.accept is the first of four join-request events, all built with
        // AllianceParameters attributes.
        EventSchemas.Add(
            new EventSchema("alliance.joinrequest.accept")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );

        // alliance.joinrequest.cancel has the same layout as the accept event, differing only in
        // its name.
        EventSchemas.Add(
            new EventSchema("alliance.joinrequest.cancel")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );

        // alliance.joinrequest.sent uses the same AllianceParameters attributes as the other
        // join-request events.
        EventSchemas.Add(
            new EventSchema("alliance.joinrequest.sent")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );

        // alliance.joinrequest.reject is the last join-request event and matches the other three
        // group for group.
        EventSchemas.Add(
            new EventSchema("alliance.joinrequest.reject")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );

        // alliance.kick follows the shared alliance layout with AllianceParameters.All as its
        // attributes.
        EventSchemas.Add(
            new EventSchema("alliance.kick")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );

        // alliance.leave has the same groups as alliance.kick.
        EventSchemas.Add(
            new EventSchema("alliance.leave")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );

        // alliance.role.update is the last schema registered and uses the same shared alliance
        // layout as the eight before it.
        EventSchemas.Add(
            new EventSchema("alliance.role.update")
                .AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
                .Add("client", PangolinAnalyticEvents.PangolinClientParameters.All)
                .Add("session", "session:session_id", "session:start_time")
                .Add("application", "application:app_id", "application:app_version", "application:config_version")
                .Add("attributes", PangolinAnalyticEvents.AllianceParameters.All)
        );
    }
}
