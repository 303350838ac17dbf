/// <summary>
/// Settings of one environment, holding the login config used by EnvLogins.
/// </summary>
public class EnvConfig
{
    //rest of prod settings move to json here
    public string group = "live";

    // Overrides for logger cloudwatch environment and splunk environment
    public string logEnv = "int";

    public LoginConfig Login = new LoginConfig();
}
