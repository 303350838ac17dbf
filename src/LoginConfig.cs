using com.torvinex.rpc.userservice;

/// <summary>
/// Where and how one environment logs in.
/// </summary>
public class LoginConfig
{
    public string environment;
    public string host;
    public ushort port = 443;
    public bool useSsl = true;
    public LoginBy loginBy = LoginBy.CINTA;
}
