/*
 * Base for game-service RPCs that can be persisted and replayed later. SetCurrentConfig captures
 * the game and language config versions, analytics data and client UTC time. PopulateHeader copies
 * them into a RequestHeader. Save asks the subclass for its typed record through SaveImpl and
 * stamps these shared fields onto it. Load restores the shared fields and then passes the record
 * to the typed Load overload. MarkDispatched records a profile send time only when the subclass
 * reports that it sends the profile.
 */
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.model;
using com.torvinex.rpc;
using raksha;
using System;

/// <summary>
/// This RPC provides the config version.
/// </summary>
public abstract class AbstractPersistedGameServiceRpc<ReqType, RespType, PersistedType> : AbstractGameServiceRpc<ReqType, RespType>, 
    IPersistedNetworkRequest
    where ReqType : ProtoItem, new()
    where RespType : ProtoItem
    where PersistedType : BaseCommsPersistence
{
    protected abstract void Load(PersistedType item);
    public abstract NetworkRequestSupercedability IsSupercededBy(IPersistedNetworkRequest subsequent);
    public abstract PersistedType SaveImpl();
    public abstract bool DoesSendProfile();

    /// <summary>
    /// Set by SetCurrentConfig or Load, then written unchanged by PopulateHeader and Save.
    /// </summary>
    private AnalyticsDataTO analyticsData;
    private long clientUtcTimeMs;

    public string GameConfigVersion { get; private set; }
    public string LangConfigVersion { get; private set; }

    public void SetCurrentConfig()
    {
        GameConfigVersion = GameConfigHandler.Instance.Data.GetVersion();
        LangConfigVersion = LangConfigHandler.Instance.Data.GetVersion();
        analyticsData = GameService.CreateAnalyticsData();
        // Unix milliseconds at capture time, so a replayed request keeps its original client
        // timestamp.
        clientUtcTimeMs = DateUtils.DateTimeToUnixMs(DateTime.UtcNow);
    }

    public void PopulateHeader(RequestHeader header)
    {
        header.gameConfigVersion = GameConfigVersion;
        header.langConfigVersion = LangConfigVersion;
        header.analyticsData = analyticsData;
        header.clientUtcTimeMs = clientUtcTimeMs;
    }

    public Type GetPersistedType()
    {
        return typeof(PersistedType);
    }

    public void Load(BaseCommsPersistence item)
    {
        // A null or empty stored version falls back to the currently loaded config version, so the
        // header never carries an empty version.
        if (!String.IsNullOrEmpty(item.gameConfigVersion))
            GameConfigVersion = item.gameConfigVersion;
        else
            GameConfigVersion = GameConfigHandler.Instance.Data.GetVersion();

        if (!String.IsNullOrEmpty(item.langConfigVersion))
            LangConfigVersion = item.langConfigVersion;
        else
            LangConfigVersion = LangConfigHandler.Instance.Data.GetVersion();

        analyticsData = item.analyticsData;
        clientUtcTimeMs = item.clientUtcTimeMs;

        // The cast throws InvalidCastException when item is not a PersistedType; GetPersistedType
        // reports the type this RPC expects.
        Load((PersistedType)item);
    }

    public BaseCommsPersistence Save()
    {
        // The shared fields are assigned after SaveImpl returns, so they overwrite any values
        // SaveImpl put in them.
        PersistedType toPersist = SaveImpl();
        toPersist.gameConfigVersion = GameConfigVersion;
        toPersist.langConfigVersion = LangConfigVersion;
        toPersist.analyticsData = analyticsData;
        toPersist.clientUtcTimeMs = clientUtcTimeMs;

        return toPersist;
    }

    public virtual bool ShouldWaitForDispatch()
    {
        return false;
    }

    public virtual bool IsValid()
    {
        return true;
    }

    public virtual void MarkDispatched()
    {
        if (DoesSendProfile())
        {
            App.Instance.Network.MarkLastProfileSendTime();
        }
    }
}
