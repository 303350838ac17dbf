namespace SAAppleMusic_Unity
{
	/// <summary>
	/// Values of the native music plugin; the numbers must agree with the native side.
	/// </summary>
	public enum eAppleMusicStatus
	{
		APPLE_MUSIC_SUBSCRIPTION_NOT_OR_LAPSED,
		APPLE_MUSIC_CAN_PLAY_FROM_CATALOG,
		APPLE_MUSIC_CAN_ADD_TO_CLOUD_MUSIC_LIBRARY,
	}
}
