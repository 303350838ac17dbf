/*
 * Base for credential sources used by login: LoadCredentials sets LoadingCredentials around the
 * synchronous DoLoadCredentials, then Populate writes credentials into the login command.
 */
using System.Collections;
using com.torvinex.rpc;
using Pangolin;
using com.torvinex.rpc.userservice;

public abstract class AuthTokenProvider
{
	public bool Enabled { get; set; }
	public bool LoadingCredentials;

	public IEnumerator LoadCredentials()
	{
		LoadingCredentials = true;
		DoLoadCredentials();
		LoadingCredentials = false;
		yield return null;
	}

	protected virtual void DoLoadCredentials()
	{
	}

	public abstract void Populate(AllInOneLoginCommand command);
}
