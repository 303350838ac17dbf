/*
 * Writes the same fixed client version into the request header in both the pre-request and the
 * post-request hooks.
 */
using com.torvinex.cms;
using com.torvinex.rpc;

public class PangolinCmsService : CMSService
{
	protected override void PopulatePreRequestHeader(RequestHeader header, IAuditCommand cmd)
	{
		header.clientVersion = "1.35.1.5168";
	}

	protected override void PopulatePostRequestHeader(RequestHeader header, IAuditCommand cmd)
	{
		header.clientVersion = "1.35.1.5168";
	}
}
