/// <summary>
/// A network that can prepare an ad ahead and show it later.
/// </summary>
public interface ICustomAdsProvider
{
	event AdAction CompletePrepareCustomAdEvent;
	event AdAction FailPrepareCustomAdEvent;
	event AdAction CompleteShowCustomAdEvent;
	event AdAction FailShowCustomAdEvent;

	bool PrepareCustomAd();
	bool HavePreparedCustomAd();
	bool ShowCustomAd();
}
