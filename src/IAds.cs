/// <summary>
/// A video ads backend.
/// </summary>
public interface IAds
{
	void Init(IPangolinCoroutineRunner coroutineRunner);
	bool HasAdAvailable(AdsType type);
	bool PlayAd(AdsType type);
	bool IsPlayingAd(AdsType type);
	Command<AdsType, AdsResult> OnAdResult { get; }
}
