/*
 * Shows and controls the radio reached through App.Instance.RadioManager. Start displays the
 * current track and station and then subscribes to both change events, and OnDestroy unsubscribes.
 * Each button handler calls the radio first and then plays its Pop animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadioWidget : MonoBehaviour
{
	public Text RadioTrack;
	public Text RadioArtist;
	public Image RadioStationIcon;

	public Sprite Play;
	public Sprite Pause;
	public Image PlayPauseButton;

	public Pop NextPop;
	public Pop PrevPop;
	public Pop PlayPop;

	protected void Start()
	{
		// The display is filled directly once, because the events only fire on later changes.
		TrackChanged(App.Instance.RadioManager.CurrentTrack);
		StationChanged(App.Instance.RadioManager.CurrentStation);

		App.Instance.RadioManager.OnTrackChanged.AddListener(TrackChanged);
		App.Instance.RadioManager.OnStationChanged.AddListener(StationChanged);
	}

	protected void OnDestroy()
	{
		App.Instance.RadioManager.OnTrackChanged.RemoveListener(TrackChanged);
		App.Instance.RadioManager.OnStationChanged.RemoveListener(StationChanged);
	}

	public void Radio_Next()
	{
		App.Instance.RadioManager.NextTrack();
		NextPop.PopBegin();
	}

	public void Radio_Prev()
	{
        App.Instance.RadioManager.PrevTrack();
        PrevPop.PopBegin();
	}

	public void Radio_Play()
	{
		App.Instance.RadioManager.PlayPause();
		// Shows the Play sprite while paused and the Pause sprite while playing, based on the
		// state read back after the toggle.
		PlayPauseButton.sprite = App.Instance.RadioManager.IsPaused ? Play : Pause;
        PlayPop.PopBegin();
	}

	void TrackChanged(Radio.Track track)
	{
		// Null data and unassigned labels are skipped, so partial widgets still work.
		if (track == null)
		{
			return;
		}

		if (RadioTrack != null)
		{
			RadioTrack.text = track.Name;
		}

		if (RadioArtist != null)
		{
			RadioArtist.text = track.Artist;
		}
	}

	void StationChanged(Radio.Station station)
	{
		if (station == null)
		{
			return;
		}

		if (RadioStationIcon != null)
		{
			RadioStationIcon.sprite = station.Icon;
		}
	}
}
