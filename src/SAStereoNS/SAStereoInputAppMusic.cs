using System;
using System.Collections;
using UnityEngine;

namespace SAStereoNS
{
	/// <summary>
	/// The game's own music, from the stations in the app music asset, played by the game's radio.
	/// </summary>
	public class SAStereoInputAppMusic : iSAStereoInput
	{
		public event Action<bool> OnPlaybackStateChanged;

		private SAStereo stereo;
		private AppMusicScriptableObject appMusic;
		private Radio radio;

		public IEnumerator Setup(SAStereo stereo)
		{
			this.stereo = stereo;
			appMusic = AppMusicScriptableObject.LoadAppMusic();
			yield break;
		}

		public string InputNameId()
		{
			return "sastereo-input-appmusic";
		}

		public bool SupportsControls()
		{
			return true;
		}

		public bool IsPlaying()
		{
			return radio != null && App.Instance.Sound.MusicState == Sound.MusicStates.Play;
		}

		public bool RemoveAfterChange()
		{
			return false;
		}

		public void Prepare()
		{
		}

		/// <summary>
		/// Starts a radio on the asset's stations under the stereo; it picks a station and plays on
		/// its first frame.
		/// </summary>
		public void Activate()
		{
			radio = UnityEngine.Object.Instantiate(appMusic.Radio, stereo.transform, false);
			radio.Stations = appMusic.Stations;
			radio.OnTrackChanged.AddListener(ShowTrack);
		}

		public void PrepareToDeactivate()
		{
		}

		public void Deactivate()
		{
			if (radio != null)
			{
				radio.OnTrackChanged.RemoveListener(ShowTrack);
				UnityEngine.Object.Destroy(radio.gameObject);
				radio = null;
				App.Instance.Sound.StopMusic();
			}
		}

		/// <summary>
		/// The radio moves on to the next track by itself.
		/// </summary>
		public void Tick(float deltaTime)
		{
		}

		public void PlayPauseButtonPressed()
		{
			radio.PlayPause();
			FirePlaybackState();
		}

		public void SkipBackButtonPressed()
		{
			radio.PrevTrack();
		}

		public void SkipNextButtonPressed()
		{
			radio.NextTrack();
		}

		/// <summary>
		/// The display shows the station; pressing it tunes to the next one.
		/// </summary>
		public void DisplayButtonPressed()
		{
			radio.NextStation();
		}

		public void ApplicationPaused()
		{
		}

		public void ApplicationResumed()
		{
		}

		private void ShowTrack(Radio.Track track)
		{
			stereo.UpdateUIDisplays(new SAStereoDisplayUpdateEventNowPlaying
			{
				trackName = track.Name,
				artist = track.Artist,
				sprite = radio.CurrentStation.Icon
			});
			FirePlaybackState();
		}

		private void FirePlaybackState()
		{
			if (OnPlaybackStateChanged != null)
			{
				OnPlaybackStateChanged(IsPlaying());
			}
		}
	}
}
