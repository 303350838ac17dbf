namespace SAAppleMusic_Unity
{
	/// <summary>
	/// Values of the native music plugin; the numbers must agree with the native side.
	/// </summary>
	public enum eIOSMusicLibraryStatus
	{
		IOS_MUSIC_LIBRARY_AUTHORISATION_NOT_DETERMINED,
		IOS_MUSIC_LIBRARY_AUTHORISATION_GRANTED,
		IOS_MUSIC_LIBRARY_AUTHORISATION_DENIED,
	}
}
