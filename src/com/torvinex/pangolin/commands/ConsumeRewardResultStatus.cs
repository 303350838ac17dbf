/*
 * The outcome of one reward; Success is the zero value and the default.
 */
namespace com.torvinex.pangolin.commands
{
	public enum ConsumeRewardResultStatus
	{
		Success,
		Failed,
	}
}
