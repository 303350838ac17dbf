/*
 * VideoEventTemplate stores these as uint positions 0 to 3, so their order matters.
 */
namespace com.torvinex.pangolin.config {
	public enum VideoEventType {
		AfterFirstRace,
		OnMainMenu,
		OnRaceResults,
		Interstitial
	}
}
