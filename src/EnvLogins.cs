using System.Collections.Generic;

/// <summary>
/// Login settings read from AppConfig.envConfigs; StartMode is stored in DeviceSettings.
/// </summary>
public class EnvLogins : IEnvLogins
{
    // specify environment to connect to. Must be defined in AppConfig.
    public LoginStartMode StartMode { get => DeviceSettings.StartMode;
        set => DeviceSettings.StartMode = value; }

    // Should we start offline
    public bool IsStartOffline { get; set; } = false;

    /// <summary>
    /// Requires a "prod" entry in AppConfig.envConfigs, or the lookup throws.
    /// </summary>
    public LoginConfig DefaultLogin { get => AppConfig.envConfigs["prod"].Login; }

    /// <summary>
    /// Specifies all environment connection configurations. Identified by environment name.
    /// </summary>
    public Dictionary<string, LoginConfig> EnvironmentLogins
    {
        get
        {
            // A new dictionary is built on each read, so changing it never alters AppConfig.
            Dictionary<string, LoginConfig> logins = new Dictionary<string, LoginConfig>();

            foreach (var env in AppConfig.envConfigs)
            {
                logins[env.Key] = env.Value.Login;
            }

            return logins;
        }
    }
}
