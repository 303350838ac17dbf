/*
 * Builds a ReqAllInOneLogin from whichever identifier is set and sends the migration option with
 * it. On an OK response it stores the returned cinta, clide and ticket as the service parent's
 * Authentication. Username takes precedence over Cinta. HandleMocked installs an empty AuthTicket
 * instead.
 */
using SpaceApe.Logger;
using com.torvinex.rpc;
using com.torvinex.rpc.userservice;
using Debug = UnityEngine.Debug;

/// <summary>
/// Login using the designated Service.
/// </summary>
public class AllInOneLoginCommand : com.torvinex.rpc.AbstractUserServiceCommand
{
    public string Username;
    public string Cinta;
    public LoginBy LoginBy;
    public AuthTicket AuthTicket;
    /// <summary>
    /// Defaults to None and is copied to migrateLogins on every request.
    /// </summary>
    public ReqAllInOneLogin.MigrationType MigrationType = ReqAllInOneLogin.MigrationType.None;

    public override ReqRepType RpcType
    {
        get
        {
            return ReqRepType.AllInOneLogin;
        }
    }

    public override void PopulateRequest(BaseReq baseRequest)
    {
        ReqAllInOneLogin request = new ReqAllInOneLogin();
        baseRequest.reqAllInOneLogin = request;

        // Example: Username "a" gives loginBy USERNAME. With Username null and Cinta "c", cinta is
        // set but loginBy ends up as the LoginBy field.
        if (Username != null)
        {
            request.loginBy = LoginBy.USERNAME;
            request.username = Username;
        }
        else if (Cinta != null)
        {
            request.loginBy = LoginBy.CINTA;
            request.cinta = Cinta;

        }

        // Without a username, the LoginBy field decides the method actually sent.
        if (Username == null)
        {
            request.loginBy = LoginBy;
        }

        Debug.LogFormat("Login cinta={0} username={1}", request.cinta, request.username);
        request.migrateLogins = MigrationType;
    }

    public override void HandleResponse(BaseResp response)
    {
        // On a non-OK status, AuthTicket and the parent's Authentication are left as they were.
        if (response.status == ReqRepStatus.OK)
        {
            RespAllInOneLogin respLogin = response.respAllInOneLogin;

            AuthTicket = new AuthTicket();
            AuthTicket.Cinta = respLogin.cinta;
            AuthTicket.Clide = respLogin.clide;
            AuthTicket.Ticket = respLogin.authenticationTicket;

            Service.Parent.Authentication = AuthTicket;
        }
    }

    public override void HandleMocked()
    {
        this.Service.Parent.Authentication = new AuthTicket();
    }
}
