/*
 * Configures the RPC service named "gameservice": it stamps each batch header with the client UTC
 * time in Unix milliseconds and fills each request header once the command is known. Commands that
 * are persisted network requests fill the header themselves. Other commands get the current game
 * and language config versions, a fresh timestamp and analytics data. In the Unity editor, both
 * config versions are then overwritten with the app's fake values or a development marker,
 * whatever the command wrote. Batch and response headers are accepted unconditionally.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.torvinex.rpc;
using com.torvinex.rpc.eventData;
using com.torvinex.rpc.config;

using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.constants;


public class GameService: AbstractRpcService<BatchRequestHeader, BatchResponseHeader, RequestHeader, ResponseHeader>
{
	public GameService() {
		
	}
	
	
	public override string ServiceName {
		get {
			return "gameservice";
		}	
	}
	
	
	protected override void PopulateBatchRequestHeader(BatchRequestHeader header) {
		header.clientUtcTimeMs = DateUtils.DateTimeToUnixMs(DateTime.UtcNow);	
	}
	
	
	protected override bool ReceivedBatchResponseHeader(BatchResponseHeader header) {
		return true;
	}
	
	
	protected override void PopulatePreRequestHeader(RequestHeader header, IAuditCommand cmd) {
		
	}
	
	
	/// <summary>
	/// The editor override at the end applies to both branches, so in the editor persisted requests
	/// also lose the config versions they wrote into the header.
	/// </summary>
	protected override void PopulatePostRequestHeader(RequestHeader header, IAuditCommand cmd) {
		IPersistedNetworkRequest persistedRequest = cmd as IPersistedNetworkRequest;
	
		if(persistedRequest != null)
		{
			persistedRequest.PopulateHeader(header);
		}else
		{
			header.gameConfigVersion = GameConfigHandler.Instance.Data.GetVersion();
			header.langConfigVersion = LangConfigHandler.Instance.Data.GetVersion();
			header.clientUtcTimeMs = DateUtils.DateTimeToUnixMs(DateTime.UtcNow);
			header.analyticsData = CreateAnalyticsData();
		}

    if (Application.isEditor)
    {
      if(!String.IsNullOrEmpty(App.Instance.FakeGameConfigVersionForServer))
      {
        header.gameConfigVersion = App.Instance.FakeGameConfigVersionForServer;
      }
      else
      {
        header.gameConfigVersion = "UNITY_DEVELOPMENT";
      }

      if (!String.IsNullOrEmpty(App.Instance.FakeLangConfigVersionForServer))
      {
        header.langConfigVersion = App.Instance.FakeLangConfigVersionForServer;
      }
      else
      {
        header.langConfigVersion = "UNITY_DEVELOPMENT";
      }
    }
		
	}
	
	protected override bool ReceivedResponseHeader(ResponseHeader header) {
		return true;
	}
	
	
	public override void Queue(IAuditCommand cmd) {
		base.Queue(cmd);
	}
	
	
	public override void Execute(IRpcCommand cmd) {
		base.Execute(cmd);
	}	
	
  /// <summary>
  /// Builds a new payload on each call, so the session id and start time follow the current
  /// analytics session. The player local id is an empty string when no profile exists.
  /// </summary>
  public static AnalyticsDataTO CreateAnalyticsData()
	{
		return new AnalyticsDataTO {
		    app = new AnalyticsAppDataTO {
		        id = PangolinAnalytics.GetAppId(),
      		  version = "1.35.1.5168",
		        platform = GetCurrentPlatform()
		    },
		    session = new AnalyticsSessionDataTO {
		        id = PangolinAnalytics.GetSessionId().ToString(),
		        startTime = DateUtils.DateTimeToUnixMs(PangolinAnalytics.SessionStartTime)
		    },
        client = new AnalyticsClientDataTO {
          playerLocalId = App.HasProfile ? App.Instance.Profile.LocalClide : String.Empty
        }
		};
	}

	/// <summary>
	/// Any platform not listed in the switch, including the editor and desktop players, yields
	/// Platform.NA.
	/// </summary>
	private static Platform GetCurrentPlatform()
	{
		switch(Application.platform)
		{
			case RuntimePlatform.Android:
				return Platform.ANDROID;
			case RuntimePlatform.IPhonePlayer:
				return Platform.IOS;
      case RuntimePlatform.WP8Player:
				return Platform.WINDOWS_PHONE;
			case RuntimePlatform.WebGLPlayer:
				return Platform.WEB;
			default:
				return Platform.NA;
		}
	}

	
}
