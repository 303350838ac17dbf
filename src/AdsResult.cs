/// <summary>
/// How a video ad ended.
/// </summary>
public enum AdsResult
{
	Success,
	Finished,
	Skipped,
	Failed,
}
