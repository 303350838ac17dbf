/*
 * Holds app-wide constants and a table of server environments keyed by login environment name. The
 * static constructor fills the table before the class's static members are first used. Selected
 * returns the environment stored in EnvironmentPrefs, or the default when the stored name is
 * unknown. Two extension methods check whether a downloaded game or language config accepts this
 * app version.
 */
using System.Collections.Generic;
using UnityEngine;
using Pangolin.Utility;
using Pangolin;

public static class AppConfig {
	public const string APP_NAME = "Fastlane: Road to Revenge";
	public const string APP_VERSION = "1.35.1.5168";

	public const string FYBER_APPID_IOS = "YOUR_FYBER_APPID_IOS";
	public const string FYBER_APPID_ANDROID = "YOUR_FYBER_APPID_ANDROID";
	public const string FYBER_SECURITYTOKEN_IOS = "YOUR_FYBER_SECURITYTOKEN_IOS";
	public const string FYBER_SECURITYTOKEN_ANDROID = "YOUR_FYBER_SECURITYTOKEN_ANDROID";
	public const string FYBER_UNITYADS_IOS = "YOUR_FYBER_UNITYADS_IOS";
	public const string FYBER_UNITYADS_ANDROID = "YOUR_FYBER_UNITYADS_ANDROID";

	public const string GOOGLE_PLAY_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public const string ANALYTICS_APP_ID_IOS = "YOUR_ANALYTICS_APP_ID_IOS";
	public const string ANALYTICS_APP_ID_ANDROID = "YOUR_ANALYTICS_APP_ID_ANDROID";

	public const string KINESIS_APP_ID = "YOUR_KINESIS_APP_ID";
	public const string KINESIS_IDENTITY_POOL_ID = "YOUR_KINESIS_IDENTITY_POOL_ID";
	public const bool APPSFLYERENABLED = true;
	public const bool JBCONSOLE_ENABLED_WITH_PASSWORD = false;
	public const bool JBCONSOLE_REDUCED_COMMANDS = true;

    public const string UNITYADS_GAMEID_IOS = "YOUR_UNITYADS_GAMEID_IOS";
	public const string UNITYADS_GAMEID_ANDROID = "YOUR_UNITYADS_GAMEID_ANDROID";

    /// <summary>
    /// Shared mutable table keyed by each entry's Login.environment; InitEnvConfigs clears and
    /// refills it, and AddEnvironment writes into it.
    /// </summary>
    public static Dictionary<string, EnvConfig> envConfigs = new Dictionary<string, EnvConfig>();
	public const string DEFAULT_ENVIRONMENT = "prod";

	public static EnvLogins EnvLogins = new EnvLogins();

    /// <summary>
    /// Runs once, before the first use of a non-constant static member such as Selected, so the
    /// table is filled before any lookup.
    /// </summary>
    static AppConfig(){
        InitEnvConfigs();
    }
    
	/// <summary>
	/// An unknown stored name, for example one left by an older table, is overwritten with "prod"
	/// in the preferences, so later calls skip the fallback; the default entry must therefore be
	/// registered or the final indexer throws KeyNotFoundException.
	/// </summary>
	public static EnvConfig Selected() {
	    var selected = EnvironmentPrefs.environment;
		if(!envConfigs.ContainsKey(selected)) {
			selected = EnvironmentPrefs.environment = DEFAULT_ENVIRONMENT;
		}
        return envConfigs[selected];
	}

	public static void InitEnvConfigs() {
		Debug.LogFormat("APP_NAME={0}", APP_NAME);
        Debug.LogFormat("APP_VERSION={0}", APP_VERSION);
        Debug.LogFormat("DEFAULT_ENVIRONMENT={0}", DEFAULT_ENVIRONMENT);

        // Clearing first means a second call leaves only the entries added below, not leftovers
        // from an earlier fill.
        envConfigs.Clear();

        // Group "test" - for the QA team, client first

	    AddEnvironment(new EnvConfig {
	        Login = new LoginConfig {
	            environment = "local",
	            host = "localhost",
	            port = (ushort) 8000,
	            useSsl = false
	        },
	        logEnv = "int",
	        group = "test"
	    });

        // This entry and the "dev" entry below share a host and the "int" log environment, but
        // stay distinct because they are keyed by their Login.environment.
        AddEnvironment(new EnvConfig {
			group = "test",
			logEnv = "int",
            Login = new LoginConfig {
                environment = "int",
                host = "gateway.int.game.example"
            },
		});

		AddEnvironment(new EnvConfig {
			group = "test",
			logEnv = "int",
			Login = new LoginConfig {
				environment = "dev",
				host = "gateway.int.game.example"
			},
		});

		AddEnvironment(new EnvConfig {
			group = "test",
			logEnv = "staging",
            Login = new LoginConfig {
                environment = "staging",
                host = "gateway.staging.game.example"
            },
		});

		AddEnvironment(new EnvConfig {
			group = "test",
			logEnv = "loc",
            Login = new LoginConfig {
                environment = "loc",
                host = "gateway.loc.game.example"
            },
		});

		AddEnvironment(new EnvConfig {
			group = "test",
			logEnv = "review",
            Login = new LoginConfig {
                environment = "review",
                host = "gateway.review.game.example"
            },
		});

		AddEnvironment(new EnvConfig {
			group = "test",
			logEnv = "external",
            Login = new LoginConfig {
                environment = "external",
                host = "gateway.external.game.example"
            },
		});

		AddEnvironment(new EnvConfig {
			group = "test",
			logEnv = "preprod",
            Login = new LoginConfig {
                environment = "preprod",
                host = "gateway.preprod.game.example"
            },
		});
		
		// Uses the same host as the "review" entry but keeps its own key and log environment, so
		// selecting it is still reported separately.
		AddEnvironment(new EnvConfig {
			group = "test",
			logEnv = "prodtest",
            Login = new LoginConfig {
                environment = "prodtest",
                host = "gateway.review.game.example"
            },
		});

        // The default entry has no group set; Selected falls back to it, so it must stay in this
        // list.
        AddEnvironment(new EnvConfig {
			logEnv = DEFAULT_ENVIRONMENT,
            Login = new LoginConfig {
                environment = DEFAULT_ENVIRONMENT, 
                host = "gateway.game.example"
            },
		});
    }
    
    /// <summary>
    /// Uses the indexer rather than Add, so a second entry with the same environment name replaces
    /// the first instead of throwing; a null Login throws NullReferenceException.
    /// </summary>
    public static void AddEnvironment(EnvConfig envConfig) {
        envConfigs[envConfig.Login.environment] = envConfig;
    }
    
    /// <summary>
    /// Accepts the app when its version compares at or above the minimum and strictly below the
    /// maximum, so the range is half-open: an app version equal to maximumClientVersion is
    /// rejected.
    /// </summary>
    public static bool IsConfigCompatibleWithApp (this com.torvinex.pangolin.config.GameConfig config) {
		return VersionCompare.Compare(APP_VERSION, config.minimumClientVersion) >= 0 
			&& VersionCompare.Compare(APP_VERSION, config.maximumClientVersion) < 0;
	}
    /// <summary>
    /// Same half-open version rule as the game config check, applied to language configs; the two
    /// should be kept in step.
    /// </summary>
    public static bool IsConfigCompatibleWithApp (this com.torvinex.sharedlang.LangConfig config) {
		return VersionCompare.Compare(APP_VERSION, config.minimumClientVersion) >= 0 
			&& VersionCompare.Compare(APP_VERSION, config.maximumClientVersion) < 0;
	}
}
