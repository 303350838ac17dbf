using UnityEngine;

/// <summary>
/// Sound effects and music. Keeps the music state; no audio is played here.
/// </summary>
public class Sound
{
	public enum MusicStates
	{
		Finished,
		Play,
		Pause,
	}

	private static Sound instance;

	public MusicStates MusicState { get; private set; }

	public static Sound EnsureInitialized()
	{
		if (instance == null)
		{
			instance = new Sound();
		}
		return instance;
	}

	public void Play(string soundEvent)
	{
		// Sound effects follow the Options sound toggle, as music follows the music toggle.
		if (!PlayerPrefKeys.SoundEnabledValueCached)
		{
			return;
		}
		Debug.Log("Sound: play " + soundEvent);
	}

	public void Stop(string soundEvent)
	{
		Debug.Log("Sound: stop " + soundEvent);
	}

	public void PlayMusic(string musicEvent)
	{
		MusicState = MusicStates.Play;
		Debug.Log("Sound: music " + musicEvent);
	}

	public void StopMusic()
	{
		MusicState = MusicStates.Finished;
	}

	public void SetMusicPaused(bool paused)
	{
		if (paused && MusicState == MusicStates.Play)
		{
			MusicState = MusicStates.Pause;
		}
		else if (!paused && MusicState == MusicStates.Pause)
		{
			MusicState = MusicStates.Play;
		}
	}

	public void ToggleMusicPaused()
	{
		SetMusicPaused(MusicState == MusicStates.Play);
	}
}
