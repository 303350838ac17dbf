/*
 * Makes a user-service RPC that sends a recovery code and a flag for detaching old cintas. It
 * exposes the returned cinta as RecoveredCinta, which is null when the response has no
 * recover-login payload.
 */
using com.torvinex.rpc;
using com.torvinex.rpc.userservice;
using UnityEngine;

public class RecoverLoginCommand : AbstractUserServiceCommand
{
    public string RecoveredCinta { get; private set; }

    private string recoveryCode;
    private bool detachOldCintas;

    public RecoverLoginCommand(string code, bool detachOldCintas)
    {
        // The code is upper-cased with the invariant culture before sending, so "ab12" is sent as
        // "AB12".
        this.recoveryCode = code.ToUpperInvariant();
        this.detachOldCintas = detachOldCintas;
    }

    public override ReqRepType RpcType { get { return ReqRepType.RecoverLogin; } }

    public override void PopulateRequest(BaseReq baseRequest)
    {
        baseRequest.reqRecoverLogin = new ReqRecoverLogin() { detachOldCintas = this.detachOldCintas, recoveryCode = this.recoveryCode };
    }

    public override void HandleResponse(BaseResp response)
    {
        RecoveredCinta = response.respRecoverLogin == null ? null : response.respRecoverLogin.cinta;
    }
}
