using System;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.network;
using raksha;

/// <summary>
/// Persisted profile save that sends a copy of the player's profile. A newer profile save makes a
/// queued older one redundant, and a save may wait in the queue until
/// NetworkConfig.ProfileSendNominalInterval seconds have passed since the last profile send.
/// </summary>
public class UpdateProfileAuditCommand : AbstractPersistedGameServiceRpc<UpdateProfileAuditReq, ProtoItem, PersistedUpdateProfileAudit>, IProfileAttachedCommand
{
	private UserProfileTO profile;

	public override RpcType RpcEnumType { get { return RpcType.UpdateProfileAudit; } }

	public void SetProfile(UserProfileTO to)
	{
		// A copy, so later changes to the live profile do not alter what is sent or saved.
		profile = (UserProfileTO)to.DeepCopy();
	}

	protected override void PopulateRequest(UpdateProfileAuditReq request)
	{
		request.userProfile = profile;
	}

	protected override void HandleResponse(ProtoItem response) { }

	public override NetworkRequestSupercedability IsSupercededBy(IPersistedNetworkRequest subsequent)
	{
		return subsequent is UpdateProfileAuditCommand ? NetworkRequestSupercedability.Supercedes : NetworkRequestSupercedability.DoesNotSupercede;
	}

	protected override void Load(PersistedUpdateProfileAudit item)
	{
		profile = item.userProfile;
	}

	public override PersistedUpdateProfileAudit SaveImpl() { return new PersistedUpdateProfileAudit() { userProfile = profile }; }

	public override bool DoesSendProfile() { return true; }

	public override bool ShouldWaitForDispatch()
	{
		TimeSpan sinceLastSend = DateTime.UtcNow - App.Instance.Network.LastProfileSendTime;
		return sinceLastSend.TotalSeconds < GameConfigHandler.Instance.Data.NetworkConfig.ProfileSendNominalInterval;
	}
}
