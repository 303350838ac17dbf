/* Stand-in for the device's native plug-ins that the iOS player links in as "__Internal": the music plug-in (the SAStereo_*
   entry points), a device with no music library access and no Apple Music subscription, where nothing plays; and the
   store's rating prompt (SpaceApe_TryRateGameDialog), which this device never shows. */

typedef void (*StatusCallback)(int iosMusicStatus, int appleMusicStatus, int storeCountryCodeState, const char *musicStoreCountry);
typedef void (*PlaybackStateCallback)(int playbackState);
typedef void (*PlaybackInfoCallback)(const char *trackName, const char *artistName);

/* The game's values: eIOSMusicLibraryStatus, eAppleMusicStatus, eStoreCountryCodeState, eDeviceMusicState. */
enum {
    IOS_MUSIC_LIBRARY_AUTHORISATION_DENIED = 2,
    APPLE_MUSIC_SUBSCRIPTION_NOT_OR_LAPSED = 0,
    STORE_COUNTRY_ERROR_UNKNOWN = 0,
    NOT_PLAYING = 0
};

/* Every request is answered at once: library access denied, no subscription, no store country. */
static void report_status(StatusCallback callback)
{
    callback(IOS_MUSIC_LIBRARY_AUTHORISATION_DENIED, APPLE_MUSIC_SUBSCRIPTION_NOT_OR_LAPSED, STORE_COUNTRY_ERROR_UNKNOWN, "");
}

void SAStereo_checkAppleMusicAvailableWithCallback(int featuresRequired, StatusCallback callback)
{
    report_status(callback);
}

void SAStereo_initialiseAppleMusicWithCallback(int featuresRequired, StatusCallback callback, int devicePlayer)
{
    report_status(callback);
}

/* Nothing ever plays, so the playback state (stopped) and the track info never change: no callback is kept. */
void SAStereo_registerForPlaybackInfoChanges(PlaybackInfoCallback callback) {}
void SAStereo_registerForPlaybackStateChanges(PlaybackStateCallback callback) {}
void SAStereo_fetchPlayerInfo(void) {}
void SAStereo_fetchPlayerState(void) {}

/* No library and no catalogue: nothing to play, show, pick or steer. */
void SAStereo_playPlaylist(const char *playlistID, int shuffle) {}
void SAStereo_showPlaylistInMusicApp(const char *playlistID) {}
void SAStereo_pickMusicFromLibrary(int downloadedSongsOnly, int shuffle, int devicePlayer) {}
void SAStereo_pause(void) {}
void SAStereo_stop(void) {}
void SAStereo_resume(void) {}
void SAStereo_nextTrack(void) {}
void SAStereo_previousTrack(void) {}
void SAStereo_stopThirdPartyAudio(void) {}

int SAStereo_getDeviceMusicState(void)
{
    return NOT_PLAYING;
}

int SAStereo_isMediaPickerActive(void)
{
    return 0;
}

/* No native rating prompt is shown: 0 lets the game show its own rate-game dialog. */
int SpaceApe_TryRateGameDialog(void)
{
    return 0;
}
