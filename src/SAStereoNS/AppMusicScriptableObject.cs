using System;
using UnityEngine;
using Station = Radio.Station;
using Track = Radio.Track;

namespace SAStereoNS
{
	public class AppMusicScriptableObject : ScriptableObject
	{
		public Station[] Stations;
		public Radio Radio;

		/// <summary>
		/// The asset is filtered in place on every load. If the asset is missing, Resources.Load
		/// returns null and FilterStations then throws.
		/// </summary>
		public static AppMusicScriptableObject LoadAppMusic()
		{
			AppMusicScriptableObject appMusic = Resources.Load<AppMusicScriptableObject>("RadioTracks/StereoStations");
			appMusic.FilterStations();

			return appMusic;
		}

		private void FilterStations()
		{
			// Use the later date as the 'now' to check expiry against - otherwise either device time or server
			// time being wrong might be enough to cause an unexpected change of track catalogue.
			DateTime latestNow = ServerTime.Instance.GetCurrentTime();
			DateTime deviceNow = System.DateTime.UtcNow;
			if (deviceNow > latestNow)
			{
				latestNow = deviceNow;
			}

			// An ExpiryYear of 0 or less means the track never expires. With year Y, month M and
			// day D, the track is dropped from 00:00 of that day onward. A month or day of 0 makes
			// the DateTime constructor throw.
			foreach (Station station in this.Stations)
			{
				station.Tracks = Array.FindAll(station.Tracks, delegate(Track track) {
					bool include = true;
					if (track.ExpiryYear > 0)
					{
						DateTime expiryDate = new DateTime(track.ExpiryYear, track.ExpiryMonth, track.ExpiryDay);
						include = latestNow < expiryDate;
					}
						return include;
				});
			}
		}
	}
}
