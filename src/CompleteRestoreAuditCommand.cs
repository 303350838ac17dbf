/*
 * Sends a persisted request marking a restore audit as complete, with no fields to fill, save or
 * load and no profile attached.
 */
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.network;
using raksha;

public class CompleteRestoreAuditCommand : AbstractPersistedGameServiceRpc<CompleteRestoreAudit, ProtoItem, PersistedCompleteRestoreAudit>
{
	public CompleteRestoreAuditCommand()
	{
		SetCurrentConfig();
	}

	public override RpcType RpcEnumType { get { return RpcType.CompleteRestoreAudit; } } 

	protected override void PopulateRequest(CompleteRestoreAudit request) { }

	protected override void HandleResponse(ProtoItem response) { }

	/// <summary>
	/// Reports CannotGoFurtherBack for any later request, the same answer ConsumeRewardsCommand
	/// gives.
	/// </summary>
	public override NetworkRequestSupercedability IsSupercededBy(IPersistedNetworkRequest subsequent) { return NetworkRequestSupercedability.CannotGoFurtherBack; }

	protected override void Load(PersistedCompleteRestoreAudit item) { }

	public override PersistedCompleteRestoreAudit SaveImpl() { return new PersistedCompleteRestoreAudit(); }

	public override bool DoesSendProfile() { return false; }
}
