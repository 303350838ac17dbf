/*
 * Data-only event types that SAStereo hands to its UIs to describe what the display shows: a text
 * message, text with a button, or now-playing details with a sprite or a button.
 */
using UnityEngine;

namespace SAStereoNS
{
	/// <summary>
	/// Empty base, so UIs tell the kinds apart by runtime type.
	/// </summary>
	public abstract class SAStereoDisplayUpdateEventBase
	{
	}

	public class SAStereoDisplayUpdateEventTextMessage : SAStereoDisplayUpdateEventBase
	{
		public string textId = string.Empty;
	}

	public class SAStereoDisplayUpdateEventTextAndButton : SAStereoDisplayUpdateEventBase
	{
		public string textId = string.Empty;
		public string buttonTextId = string.Empty;
	}

	public class SAStereoDisplayUpdateEventNowPlaying : SAStereoDisplayUpdateEventBase
	{
		public string trackName = string.Empty;
		public string artist = string.Empty;

		public Sprite sprite = null;
	}

	public class SAStereoDisplayUpdateEventNowPlayingWithButton : SAStereoDisplayUpdateEventBase
	{
		public string trackName = string.Empty;
		public string artist = string.Empty;
		public string buttonTextId = string.Empty;
	}
	
}
