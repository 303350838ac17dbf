/*
 * Plays music from a set of stations, each holding a list of tracks. Start removes expired tracks,
 * picks a random station and track, and plays it. Update moves to the next track when the sound
 * system reports the music has finished, unless the radio is paused. Station and track changes
 * wrap their indices, fire OnStationChanged or OnTrackChanged for listeners, and go through
 * PlayTrack. Most actions do nothing while cached music preferences are off. Pausing and manual
 * skips report to analytics how long the interrupted track had played.
 */
using System;
using UnityEngine;

public class Radio : MonoBehaviour
{
	public readonly Command<Station> OnStationChanged =  new Command<Station>();
	public readonly Command<Track> OnTrackChanged = new Command<Track>();

	public int CurrentStationIdx { get; private set; }
	public Station CurrentStation
	{
		get
		{
			return Stations[CurrentStationIdx];
		}
	}

	public int CurrentTrackIdx { get; private set; }
	public Track CurrentTrack
	{
		get
		{
			return CurrentStation.Tracks[CurrentTrackIdx];
		}
	}

	public Station[] Stations;
	public bool IsPaused { get; private set; }

	#region UnityMonoBehaviour
	protected void Start()
	{
		// Filtering runs before any index is picked, so the random track index falls inside the
		// filtered array.
		FilterStations();
		PlayerPrefKeys.RefreshCaches();
        // The integer overload of Random.Range excludes its upper bound, giving 0 to Length - 1.
        CurrentStationIdx = UnityEngine.Random.Range(0, Stations.Length);
		CurrentTrackIdx = UnityEngine.Random.Range(0, CurrentStation.Tracks.Length);
		PlayTrack(false, 0.65f);
	}

	protected void Update()
	{
		if (!PlayerPrefKeys.MusicEnabledValueCached)
		{
			return;
		}

		// Checked every frame, so a finished track is followed by the next one with no callback.
		if (!IsPaused && App.Instance.Sound.MusicState == Sound.MusicStates.Finished)
		{
			DoNextTrack();
		}
	}
    #endregion


   /// <summary>
   /// Set in PlayTrack, and subtracted from the current time to give the seconds reported when a
   /// track is interrupted.
   /// </summary>
   private DateTime trackStartTime;

	public void PlayPause()
	{
	    if (App.Instance.Sound.MusicState == Sound.MusicStates.Play && CurrentTrack != null)
	    {
            PangolinAnalytics.TrackMusicInterrupted(CurrentTrack.Artist, CurrentTrack.Name, "Pause", (DateTime.UtcNow - trackStartTime).TotalSeconds);
	    }

	    App.Instance.Sound.ToggleMusicPaused();
		// The paused flag is read back from the sound system after the toggle rather than flipped
		// locally, so the two cannot drift apart.
		IsPaused = App.Instance.Sound.MusicState == Sound.MusicStates.Pause;
	}

	void FilterStations()
	{
		var latestNow = ServerTime.Instance.GetCurrentTime();
		var localNow = DateTime.UtcNow;
		// Uses the later of the server and device clocks, so a track counts as expired once either
		// clock has passed its date.
		if (localNow > latestNow)
		{
			latestNow = localNow;
		}

		foreach (var s in Stations)
		{
			s.Tracks = Array.FindAll<Track>(s.Tracks, delegate(Track track)
			{
				var isValid = true;
				// An ExpiryYear of 0 or less means the track never expires; otherwise it is kept
				// only while latestNow is before the start of its expiry day.
				if (track.ExpiryYear > 0)
				{
					var expiry = new DateTime(track.ExpiryYear, track.ExpiryMonth, track.ExpiryDay);
					isValid = latestNow < expiry;
				}
				return isValid;
			});
		}
	}

	public void NextStation()
	{
		if (!PlayerPrefKeys.MusicEnabledValueCached)
		{
			return;
		}

		if (IsPaused)
		{
			return;
		}

		// Mathf.Repeat wraps in both directions: with three stations, index 2 + 1 becomes 0 and
		// index 0 - 1 becomes 2.
		CurrentStationIdx = (int)Mathf.Repeat(CurrentStationIdx + 1, Stations.Length);
		// A new station starts at a random track rather than its first.
		CurrentTrackIdx = UnityEngine.Random.Range(0, CurrentStation.Tracks.Length);
		OnStationChanged.Fire(CurrentStation);
		PlayTrack(true, 0.65f);
	}

	public void PrevStation()
	{
		if (!PlayerPrefKeys.MusicEnabledValueCached)
		{
			return;
		}

		if (IsPaused)
		{
			return;
		}

		CurrentStationIdx = (int)Mathf.Repeat(CurrentStationIdx - 1, Stations.Length);
		CurrentTrackIdx = UnityEngine.Random.Range(0, CurrentStation.Tracks.Length);
		OnStationChanged.Fire(CurrentStation);
		PlayTrack(true, 0.65f);
	}

	public void NextTrack()
	{
	    if (!IsPaused && CurrentTrack != null)
	    {
            PangolinAnalytics.TrackMusicInterrupted(CurrentTrack.Artist, CurrentTrack.Name, "Next", (DateTime.UtcNow - trackStartTime).TotalSeconds);
	    }

		DoNextTrack();
	}

	private void DoNextTrack()
	{
		if (!PlayerPrefKeys.MusicEnabledValueCached)
		{
			return;
		}
		
		CurrentTrackIdx = (int)Mathf.Repeat(CurrentTrackIdx + 1, CurrentStation.Tracks.Length);
		PlayTrack(true, 0.65f);
	}

	public void PrevTrack()
	{
        if (!IsPaused && CurrentTrack != null)
        {
            PangolinAnalytics.TrackMusicInterrupted(CurrentTrack.Artist, CurrentTrack.Name, "Previous", (DateTime.UtcNow - trackStartTime).TotalSeconds);
        }
        
        // Unlike NextTrack, the interruption is reported even when music is disabled, and only
        // then does the guard return.
        if (!PlayerPrefKeys.MusicEnabledValueCached)
		{
			return;
		}
		CurrentTrackIdx = (int)Mathf.Repeat(CurrentTrackIdx - 1, CurrentStation.Tracks.Length);
		PlayTrack(true, 0.65f);
	}

	void PlayTrack(bool randomiseStart = true, float crossFade = 0.65f)
	{
		if (!PlayerPrefKeys.MusicEnabledValueCached)
		{
			return;
		}

		// A static sound plays before every track start, including the first one from Start.
		App.Instance.Sound.Play("Radio_Static");

        trackStartTime = DateTime.UtcNow;

		App.Instance.Sound.PlayMusic(CurrentTrack.Event);
		OnTrackChanged.Fire(CurrentTrack);
	}

	/// <summary>
	/// Editor-filled data. Tracks is replaced at Start by its unexpired subset, and Event is the
	/// music name passed to PlayMusic.
	/// </summary>
	[Serializable]
	public class Station
	{
		public string Name;
		public Sprite Icon;
		public Track[] Tracks;
	}

	[Serializable]
	public class Track
	{
		public string Name;
		public string Artist;
		public string Event;
		public int ExpiryYear;
		public int ExpiryMonth;
		public int ExpiryDay;
	}
}
