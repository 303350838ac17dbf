using System;
using com.torvinex.rpc;

namespace com.torvinex.pangolin.commands
{
	/// <summary>
	/// A request kept on disk until the server has answered it, so it survives a restart. It keeps
	/// the config versions, analytics data and time it was made under.
	/// </summary>
	public interface IPersistedNetworkRequest : IAuditCommand
	{
		string GameConfigVersion { get; }

		void SetCurrentConfig();
		void PopulateHeader(RequestHeader header);
		NetworkRequestSupercedability IsSupercededBy(IPersistedNetworkRequest subsequent);
		Type GetPersistedType();
		void Load(BaseCommsPersistence item);
		BaseCommsPersistence Save();
		bool ShouldWaitForDispatch();
		bool IsValid();
		void MarkDispatched();
	}
}
