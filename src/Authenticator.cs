/*
 * Runs a login against the user service. Login cancels any login in flight, builds a new
 * AllInOneLoginCommand, lets each token provider load and add its credentials, and executes the
 * command. It then reports the result through the events and the callback. A returned ticket with
 * a new non-empty cinta is stored on CintaProvider and raises OnNewSetup, while a non-empty clide
 * is what counts as success. The loginCommand field is kept so Cancel can stop the call that is
 * running.
 */
using System;
using System.Collections;
using com.torvinex.rpc;
using UnityEngine;
using Pangolin;
using com.torvinex.rpc.userservice;
using torvinex.pangolin;

public class AuthResult {
	public enum Code {
		Ok,
		Failed,
	}
	public Code code;
	public string cinta;
	public string clide;

	public AuthResult(Code code, string cinta = null, string clide = null) {
		this.code = code;
		this.cinta = cinta;
		this.clide = clide;
	}
}

public class Authenticator {

	public const string LOG_CH = "auth";

	UserService UserService;
	
	public delegate void OnNewDeviceHandler();
	public event OnNewDeviceHandler OnNewSetup;
	public event Action<string> OnAuthenticated;
	public event Action OnAuthFailure;

	public CintaProvider CintaProvider;
	public UsernameProvider UsernameProvider;

	readonly AuthTokenProvider[] providers;

	public Authenticator(UserService userService) {
		UserService = userService;

		CintaProvider = new CintaProvider();
		UsernameProvider = new UsernameProvider();


		// Array order sets the order in which Populate is called on each provider.
		providers = new AuthTokenProvider[] { CintaProvider, UsernameProvider };
	}

	AllInOneLoginCommand loginCommand;

	public IEnumerator Login(LoginBy loginBy, Action<AuthResult> authCallback) {
		Cancel();

		loginCommand = new AllInOneLoginCommand();
		loginCommand.LoginBy = loginBy;

		yield return PopulateProviderTokens(loginCommand);

		yield return UserService.ExecuteCoroutine(loginCommand);

		#pragma warning disable 618
		Logger.InfoCh(LOG_CH, "login complete ", GetHashCode(), loginCommand.CallStatus == null ? "no call status" : loginCommand.CallStatus.Status.ToString(), "login command", loginCommand);
		#pragma warning restore 618

		// Stored and announced only when the ticket's cinta is non-empty and differs from the
		// current one, and this happens before success or failure is decided.
		if(loginCommand.AuthTicket != null && !String.IsNullOrEmpty(loginCommand.AuthTicket.Cinta) && loginCommand.AuthTicket.Cinta != CintaProvider.Cinta) {
			Logger.InfoCh(LOG_CH, "new cinta", loginCommand.AuthTicket);
			CintaProvider.Cinta = loginCommand.AuthTicket.Cinta;
			if(OnNewSetup != null) {
				OnNewSetup();
			}
		}
		// Success needs a non-empty clide; without one the login is reported as failed even if a
		// new cinta was just stored above.
		if(loginCommand.AuthTicket != null && !String.IsNullOrEmpty(loginCommand.AuthTicket.Clide)) {
			if(OnAuthenticated != null) {
				OnAuthenticated(loginCommand.AuthTicket.Clide);
			}
			#pragma warning disable 618
			authCallback(new AuthResult(AuthResult.Code.Ok, loginCommand.AuthTicket.Cinta, loginCommand.AuthTicket.Clide));
			#pragma warning restore 618
		} else {
			if(OnAuthFailure != null) {
				OnAuthFailure();
			}
			#pragma warning disable 618
			authCallback(new AuthResult(AuthResult.Code.Failed));
			#pragma warning restore 618
		}

	}

	/// <summary>
	/// Starts every provider's LoadCredentials on the service parent's coroutine runner, then
	/// checks once per frame until no provider reports LoadingCredentials, and only then lets each
	/// provider fill the command.
	/// </summary>
	IEnumerator PopulateProviderTokens(AllInOneLoginCommand loginCommand) {
		
		foreach(var provider in providers) {
			UserService.Parent.StartProfiledCoroutine("LoadCredentials", provider.LoadCredentials());
		}

		var tokensReady = false;

		while(!tokensReady) {
			var loading = Array.FindAll<AuthTokenProvider>(providers, (provider) => provider.LoadingCredentials);
			if(loading.Length == 0) {
				tokensReady = true;
			} else
				yield return null;
		}


		foreach(var provider in providers) {
			provider.Populate(loginCommand);
		}

	}

	/// <summary>
	/// Does nothing unless a call status exists; after cancelling, the field is cleared so a second
	/// Cancel is a no-op.
	/// </summary>
	public void Cancel() {
		if(loginCommand != null && loginCommand.CallStatus != null) {
			Logger.WarnCh(LOG_CH, "Cancelling login");
			loginCommand.CallStatus.Cancel();
			loginCommand = null;
		}
	}

}
