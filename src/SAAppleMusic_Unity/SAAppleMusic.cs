/*
 * Wraps a native iOS music plugin behind static methods and events: public calls forward to
 * imported native functions only when running on an iPhone player, and the native side reports
 * back through three static callbacks. Those callbacks cache library, subscription, store-country,
 * playback-state and now-playing values in static fields, then raise the matching events.
 * Initialisation drives the flow: the status callback records the results, registers the state and
 * info callbacks at most once each, marks initialisation complete and asks for fresh player data.
 * The property getters read the cached fields, so they hold their defaults until the first
 * callback arrives.
 */
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;

namespace SAAppleMusic_Unity
{
/// <summary>
/// All members are static, so the state is shared by the whole process and no instance has to exist
/// for the calls to work.
/// </summary>
public class SAAppleMusic : MonoBehaviour
{
	// Bitwise so we can be future proof in the case we want to add more than two for initialisation.
	public enum eFeaturesRequired
	{
		/// <summary>
		/// Each value is its own bit, so several features can be OR'd into one int for the native
		/// calls.
		/// </summary>
		IOS_MUSIC_LIBRARY_AUTHORISATION = 1 << 0,
		APPLE_MUSIC_SUBSCRIPTION_STATUS = 1 << 1,
		MUSIC_STORE_COUNTRY_CODE        = 1 << 2
	}

	public delegate void AppleMusicInitialisationChanged(eAppleMusicInitialisationStatus initialisationStatus);
	public delegate void AppleMusicPlaybackInfoChanged(string trackName, string trackArtist);
	public delegate void AppleMusicPlaybackStateChanged(ePlaybackState playbackState);
	/// <summary>
	/// Signature of the event raised each time the native status callback runs, carrying the
	/// converted enums and the country string.
	/// </summary>
	public delegate void AppleMusicStateChanged(eIOSMusicLibraryStatus iosMusicStatus, eAppleMusicStatus appleMusicStatus, eStoreCountryCodeState storeCountryCodeState, string musicStoreCountry);
	private delegate void SAAppleMusicPlaybackInfoCallback(string trackName, string artistName);
	/// <summary>
	/// Native-facing signatures: enum values travel as plain ints and are cast back to the enum
	/// types inside the callbacks.
	/// </summary>
	private delegate void SAAppleMusicPlaybackStateCallback(int playbackState);
	private delegate void SAAppleMusicStatusCallback(int iosMusicStatus, int appleMusicStatus, int storeCountryCodeState, string musicStoreCountry);

	/// <summary>
	/// Moves from UNINITIALISED to INITIALISING to COMPLETE, and changes only through
	/// SetInitialisationStatus, so listeners hear each change once.
	/// </summary>
	private static eAppleMusicInitialisationStatus initialisationStatus = eAppleMusicInitialisationStatus.UNINITIALISED;
	private static eIOSMusicLibraryStatus          iosMusicStatus       = eIOSMusicLibraryStatus.IOS_MUSIC_LIBRARY_AUTHORISATION_NOT_DETERMINED;
	/// <summary>
	/// Has no initialiser, so it holds the enum's zero value until the first status callback.
	/// </summary>
	private static eAppleMusicStatus               appleMusicStatus;
	private static eStoreCountryCodeState          storeCountryCodeStatus = eStoreCountryCodeState.STORE_COUNTRY_ERROR_UNKNOWN;
	private static string                          musicStoreCountry      = string.Empty;
	private static ePlaybackState                  playbackState        = ePlaybackState.STOPPED;
	/// <summary>
	/// Guard flags so that each native callback registration happens at most once, however many
	/// status callbacks arrive.
	/// </summary>
	private static bool                            playbackStateRegistered = false;
	private static bool                            playbackInfoRegistered  = false;
	private static string                          nowPlayingTrackName  = string.Empty;
	private static string                          nowPlayingArtist     = string.Empty;
	/// <summary>
	/// Equals 1 | 2 | 4 = 7, which asks for every feature in one initialisation call.
	/// </summary>
	public const int                               ALL_FEATURES_REQUIRED = (int)eFeaturesRequired.IOS_MUSIC_LIBRARY_AUTHORISATION | (int)eFeaturesRequired.APPLE_MUSIC_SUBSCRIPTION_STATUS | (int)eFeaturesRequired.MUSIC_STORE_COUNTRY_CODE;

	public static event AppleMusicStateChanged             OnAppleMusicStateChanged;
	public static event AppleMusicPlaybackStateChanged     OnAppleMusicPlaybackStateChanged;
	public static event AppleMusicPlaybackInfoChanged      OnAppleMusicPlaybackInfoChanged;
	public static event AppleMusicInitialisationChanged    OnAppleMusicInitialisationChanged;

	/// <summary>
	/// In Unity iOS builds the native code is linked into the app binary, so "__Internal" resolves
	/// these entry points there.
	/// </summary>
	[DllImport("__Internal", EntryPoint="SAStereo_checkAppleMusicAvailableWithCallback")]
	private static extern void SAStereo_checkAppleMusicAvailableWithCallback(int featuresRequired, SAAppleMusicStatusCallback callback);

	/// <summary>
	/// Starts the native status check for the given feature bits; the result comes back later
	/// through the passed callback.
	/// </summary>
	[DllImport("__Internal", EntryPoint="SAStereo_initialiseAppleMusicWithCallback")]
	private static extern void SAStereo_initialiseAppleMusicWithCallback(int featuresRequired, SAAppleMusicStatusCallback callback, eDevicePlayer devicePlayer);

	[DllImport("__Internal", EntryPoint="SAStereo_playPlaylist")]
	private static extern void SAStereo_playPlaylist(string playlistID, bool shuffle);

	[DllImport("__Internal", EntryPoint="SAStereo_showPlaylistInMusicApp")]
	private static extern void SAStereo_showPlaylistInMusicApp(string playlistID);

	[DllImport("__Internal", EntryPoint="SAStereo_pause")]
	private static extern void SAStereo_pause();

	[DllImport("__Internal", EntryPoint="SAStereo_stop")]
	private static extern void SAStereo_stop();

	[DllImport("__Internal", EntryPoint="SAStereo_resume")]
	private static extern void SAStereo_resume();

	[DllImport("__Internal", EntryPoint="SAStereo_nextTrack")]
	private static extern void SAStereo_nextTrack();

	[DllImport("__Internal", EntryPoint="SAStereo_previousTrack")]
	private static extern void SAStereo_previousTrack();

	[DllImport("__Internal", EntryPoint="SAStereo_registerForPlaybackInfoChanges")]
	private static extern void SAStereo_registerForPlaybackInfoChanges(SAAppleMusicPlaybackInfoCallback callback);

	[DllImport("__Internal", EntryPoint="SAStereo_registerForPlaybackStateChanges")]
	private static extern void SAStereo_registerForPlaybackStateChanges(SAAppleMusicPlaybackStateCallback callback);

	[DllImport("__Internal", EntryPoint="SAStereo_pickMusicFromLibrary")]
	private static extern void SAStereo_pickMusicFromLibrary(bool downloadedSongsOnly, bool shuffle, eDevicePlayer devicePlayer);

	[DllImport("__Internal", EntryPoint="SAStereo_getDeviceMusicState")]
	private static extern eDeviceMusicState SAStereo_getDeviceMusicState();

	[DllImport("__Internal", EntryPoint="SAStereo_stopThirdPartyAudio")]
	private static extern void SAStereo_stopThirdPartyAudio();

	[DllImport("__Internal", EntryPoint="SAStereo_fetchPlayerInfo")]
	private static extern void SAStereo_fetchPlayerInfo();

	[DllImport("__Internal", EntryPoint="SAStereo_fetchPlayerState")]
	private static extern void SAStereo_fetchPlayerState();

	[DllImport("__Internal", EntryPoint="SAStereo_isMediaPickerActive")]
	private static extern bool SAStereo_isMediaPickerActive();

	/// <summary>
	/// Marked for AOT so this static method can be handed to native code as a callback; it receives
	/// the status results and drives the rest of setup.
	/// </summary>
	[MonoPInvokeCallback(typeof(SAAppleMusicStatusCallback))]
	private static void AppleMusicStatusCallback(int _iosMusicStatus, int _appleMusicStatus, int _storeCountryCodeStatus, string _musicStoreCountry)
	{
		// Ints from native code are cast straight to the enums, so the numeric values must match
		// on both sides.
		iosMusicStatus = (eIOSMusicLibraryStatus)_iosMusicStatus;
		appleMusicStatus = (eAppleMusicStatus)_appleMusicStatus;
		storeCountryCodeStatus = (eStoreCountryCodeState)_storeCountryCodeStatus;
		musicStoreCountry = _musicStoreCountry;

		// Playback-state changes are registered on the first status result, whatever the
		// authorisation outcome.
		if (!playbackStateRegistered)
		{
			SAStereo_registerForPlaybackStateChanges(AppleMusicPlaybackStateCallback);
			playbackStateRegistered = true;
		}

		// Now-playing info is only registered once library access is granted; if a later callback
		// brings the grant, registration happens then.
		if (iosMusicStatus == eIOSMusicLibraryStatus.IOS_MUSIC_LIBRARY_AUTHORISATION_GRANTED &&
			playbackInfoRegistered == false)
		{
			SAStereo_registerForPlaybackInfoChanges(AppleMusicPlaybackInfoCallback);
			playbackInfoRegistered = true;
		}

		// Marks completion before raising the state event, so a state listener already sees
		// COMPLETE; repeat callbacks leave the status unchanged and raise no second initialisation
		// event.
		SetInitialisationStatus(eAppleMusicInitialisationStatus.COMPLETE);
		// Registration above comes before this fetch, so any state callback it produces has a
		// handler.
		SAStereo_fetchPlayerState();

		if (OnAppleMusicStateChanged != null)
		{
			OnAppleMusicStateChanged(iosMusicStatus, appleMusicStatus, storeCountryCodeStatus, musicStoreCountry);
		}

		// Track info is only requested when library access is granted.
		if (iosMusicStatus == eIOSMusicLibraryStatus.IOS_MUSIC_LIBRARY_AUTHORISATION_GRANTED)
		{
			SAStereo_fetchPlayerInfo();
		}
	}

	/// <summary>
	/// Caches the new state and notifies listeners, then asks for fresh track info when authorised,
	/// so the now-playing text can follow the state change.
	/// </summary>
	[MonoPInvokeCallback(typeof(SAAppleMusicPlaybackStateCallback))]
	private static void AppleMusicPlaybackStateCallback(int _playbackState)
	{
		playbackState = (ePlaybackState)_playbackState;

		if (OnAppleMusicPlaybackStateChanged != null)
		{
			OnAppleMusicPlaybackStateChanged(playbackState);
		}

		if (iosMusicStatus == eIOSMusicLibraryStatus.IOS_MUSIC_LIBRARY_AUTHORISATION_GRANTED)
		{
			SAStereo_fetchPlayerInfo();
		}
	}

	/// <summary>
	/// Caches the track and artist for the getters before raising the info event.
	/// </summary>
	[MonoPInvokeCallback(typeof(SAAppleMusicPlaybackInfoCallback))]
	private static void AppleMusicPlaybackInfoCallback(string _trackName, string _artistName)
	{
		nowPlayingTrackName = _trackName;
		nowPlayingArtist = _artistName;

		if (OnAppleMusicPlaybackInfoChanged != null)
		{
			OnAppleMusicPlaybackInfoChanged(nowPlayingArtist, nowPlayingTrackName);
		}
	}

	/// <summary>
	/// Raises OnAppleMusicInitialisationChanged only when the status actually changes; setting the
	/// same value twice stays silent.
	/// </summary>
	private static void SetInitialisationStatus(eAppleMusicInitialisationStatus _initialisationStatus)
	{
		if (_initialisationStatus != initialisationStatus)
		{
			initialisationStatus = _initialisationStatus;

			if (OnAppleMusicInitialisationChanged != null)
			{
				OnAppleMusicInitialisationChanged(_initialisationStatus);
			}
		}
	}
	/// <summary>
	/// These getters return the values cached by the callbacks; before the first callback they
	/// return the field defaults, such as an empty country string.
	/// </summary>
	public static eAppleMusicInitialisationStatus InitialisationStatus
	{
		get { return initialisationStatus; }
	}

	public static eIOSMusicLibraryStatus IosMusicStatus
	{
		get { return iosMusicStatus; }
	}

	public static eAppleMusicStatus AppleMusicStatus
	{
		get { return appleMusicStatus; }
	}

	public static eStoreCountryCodeState StoreCountryCodeStatus
	{
		get { return storeCountryCodeStatus; }
	}

	public static string MusicStoreCountry
	{
		get { return musicStoreCountry; }
	}

	public static ePlaybackState PlaybackState
	{
		get { return playbackState; }
	}

	public static string NowPlayingTrackName
	{
		get { return nowPlayingTrackName; }
	}

	public static string NowPlayingArtist
	{
		get { return nowPlayingArtist; }
	}

	/// <summary>
	/// Sets INITIALISING first. On iPhone, completion arrives later through
	/// AppleMusicStatusCallback. Elsewhere the status jumps to COMPLETE at once, so listeners get
	/// two events back to back and the cached statuses keep their defaults.
	/// </summary>
	public static void InitialiseAppleMusic(int featuresRequired, eDevicePlayer devicePlayer)
	{
		SetInitialisationStatus(eAppleMusicInitialisationStatus.INITIALISING);

		// Only do any of this on an actual device as the simulator doesn't support this.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_initialiseAppleMusicWithCallback(featuresRequired, AppleMusicStatusCallback, devicePlayer);
		}
		else
		{
			SetInitialisationStatus(eAppleMusicInitialisationStatus.COMPLETE);
		}
	}

	/// <summary>
	/// Requests only the library bit, 1. Unlike InitialiseAppleMusic, it has no platform check and
	/// does not set INITIALISING.
	/// </summary>
	public static void RequestMusicLibraryAuthorisation(eDevicePlayer devicePlayer)
	{
		SAStereo_initialiseAppleMusicWithCallback((int)eFeaturesRequired.IOS_MUSIC_LIBRARY_AUTHORISATION, AppleMusicStatusCallback, devicePlayer);
	}

	/// <summary>
	/// Asks for the library and subscription bits, 1 | 2 = 3.
	/// </summary>
	public static void RequestAppleMusicSubscriptionStatusAuthorisation(eDevicePlayer devicePlayer)
	{
		SAStereo_initialiseAppleMusicWithCallback((int)eFeaturesRequired.IOS_MUSIC_LIBRARY_AUTHORISATION | (int)eFeaturesRequired.APPLE_MUSIC_SUBSCRIPTION_STATUS, AppleMusicStatusCallback, devicePlayer);
	}

	/// <summary>
	/// One-shot handler: it unsubscribes itself first, so it acts on only the next status event.
	/// </summary>
	private static void UpsellCallback(eIOSMusicLibraryStatus iosMusicStatus, eAppleMusicStatus appleMusicStatus, eStoreCountryCodeState storeCountryCodeState, string musicStoreCountry)
	{
		OnAppleMusicStateChanged -= UpsellCallback;

		// Opens the configured upsell link only when there is no current subscription and a
		// non-empty link is configured.
		if (appleMusicStatus == eAppleMusicStatus.APPLE_MUSIC_SUBSCRIPTION_NOT_OR_LAPSED
            && GameConfigHandler.Instance.Data.MusicConfig != null
            && !string.IsNullOrEmpty(GameConfigHandler.Instance.Data.MusicConfig.AppleMusicUpsellUrl))
		{
			Application.OpenURL(GameConfigHandler.Instance.Data.MusicConfig.AppleMusicUpsellUrl);
		}
	}

	/// <summary>
	/// Subscribes before sending the request, so the handler is in place when the status callback
	/// fires.
	/// </summary>
	public static void RequestAppleMusicAuthOrUpsell()
	{
		OnAppleMusicStateChanged += UpsellCallback;
		RequestAppleMusicSubscriptionStatusAuthorisation(eDevicePlayer.APPLICATION_PLAYER);
	}

	/// <summary>
	/// This call and the playback controls below do nothing off iPhone, since the "__Internal"
	/// functions exist only in the iOS build.
	/// </summary>
	public static void PlayPlaylist(string playlistID, bool shuffle)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_playPlaylist(playlistID, shuffle);
		}
	}

	public static void ShowPlaylistInMusicApp(string playlistID)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_showPlaylistInMusicApp(playlistID);
		}
	}

	public static void Pause()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_pause();
		}
	}

	public static void Stop()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_stop();
		}
	}

	public static void Resume()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_resume();
		}
	}

	public static void NextTrack()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_nextTrack();
		}
	}

	public static void PreviousTrack()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_previousTrack();
		}
	}

	/// <summary>
	/// Opens the library picker with downloadedSongsOnly set to false and shuffle set to true.
	/// </summary>
	public static void PickMusicFromLibrary(eDevicePlayer devicePlayer)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_pickMusicFromLibrary(false, true, devicePlayer);
		}
	}

	/// <summary>
	/// Off device it reports NOT_PLAYING, so callers treat the device as silent.
	/// </summary>
	public static eDeviceMusicState GetDeviceMusicState()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return SAStereo_getDeviceMusicState();
		}

		return eDeviceMusicState.NOT_PLAYING;
	}

	public static void StopThirdPartyAudio()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SAStereo_stopThirdPartyAudio();
		}
	}

	/// <summary>
	/// The &amp;&amp; short-circuits, so the native function is only called on iPhone.
	/// </summary>
	public static bool IsMediaPickerActive()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer && SAStereo_isMediaPickerActive();
	}
}
}
