namespace SAAppleMusic_Unity
{
	/// <summary>
	/// Values of the native music plugin; the numbers must agree with the native side.
	/// </summary>
	public enum eStoreCountryCodeState
	{
		STORE_COUNTRY_ERROR_UNKNOWN,
	}
}
