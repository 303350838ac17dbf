namespace com.torvinex.rpc
{
	/// <summary>
	/// The identity a login returns; the services send it with every later call.
	/// </summary>
	public class AuthTicket
	{
		public string Cinta;
		public string Clide;
		public string Ticket;
	}
}
