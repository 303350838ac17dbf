/// <summary>
/// Error codes the server sends that the client names.
/// </summary>
public enum ErrorCode
{
	Banned = 8025,
}
