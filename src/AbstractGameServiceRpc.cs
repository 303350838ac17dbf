/*
 * Maps each game-service RPC to an RpcType enum value and exposes that value, cast to int, as
 * RpcTypeCode.
 */
using com.torvinex.rpc;
using com.torvinex.pangolin.commands;
using raksha;

public abstract class AbstractGameServiceRpc<ReqType, RespType> : AbstractRpcCommand<ReqType, RespType>
    where ReqType : ProtoItem, new()
    where RespType : ProtoItem
{
    public abstract RpcType RpcEnumType { get; }

    public override int RpcTypeCode
    {
        get
        {
            return (int)RpcEnumType;
        }
    }
}
