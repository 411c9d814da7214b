/*
 * Plays background music and one-shot sound effects from clips set in the inspector. Callers pick
 * a clip by a string key, and playback is gated by App.musicOn and App.soundOn. A single instance
 * survives scene loads and owns two AudioSources added in Awake, one for looping music and one for
 * effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour 
{
	static SoundManager _instance = null;

	// Music
	public AudioClip mainAudioTheme;
	public AudioClip gameStartTheme;
	public AudioClip raceTheme1;
	
	
	// Sounds
	public AudioClip click_snd;
	public AudioClip buying_snd;
	public AudioClip coinCollected_snd;
	public AudioClip fireworkShot_snd;
	public AudioClip startRaceHonk_snd;
	public AudioClip startRaceToot_snd;
	
	
	private AudioSource m_musicSource;
	private AudioClip _currentMusic;
	
	private AudioSource m_soundSource;
	private AudioClip _currentSound;

	private void Awake() 
	{
		// A later instance removes only its own component (Destroy(this)), leaving its GameObject
		// in the scene.
		if (_instance != null && _instance != this)
		{
			Destroy(this);
			return;
		}

		_instance = this;
		DontDestroyOnLoad(this);

		// Separate sources let an effect play without interrupting the music track.
		m_musicSource = gameObject.AddComponent<AudioSource>();
		m_soundSource = gameObject.AddComponent<AudioSource>();
	}
	
	
	public void PlayMusic (string _track)
	{
		if(App.musicOn){
			switch (_track)
			{
			case "MainMenu":
				_currentMusic = mainAudioTheme;
				break;
			case "Bedroom":
				_currentMusic = mainAudioTheme;
				break;
			case "Garage":
				_currentMusic = mainAudioTheme;
				break;
			case "StartGame":
				_currentMusic = gameStartTheme;
				break;
			case "RaceTheme1":
				_currentMusic = raceTheme1;
				break;
			}
			
			
			// Skipping the clip that is already assigned keeps the track going. For example,
			// PlayMusic("MainMenu") followed by PlayMusic("Garage") keeps mainAudioTheme playing
			// without restarting it.
			if(_currentMusic!=null&&m_musicSource.clip!=_currentMusic){
				m_musicSource.clip = _currentMusic;
				 m_musicSource.Play();
				m_musicSource.loop= true;
			}
		}
	}	
	
	public void StopMusic ()
	{
		// Clearing the clip lets the next PlayMusic call restart even the same track.
		_currentMusic = null;
		m_musicSource.clip = null;
		m_musicSource.Stop();
	}
	
	public void PlaySound (string _sound)
	{
		if(App.soundOn){
			
			switch (_sound)
			{
			case "Buying":
				_currentSound = buying_snd;
				break;
			case "Click":
				_currentSound = click_snd;
				break;
			case "CoinCollected":
				_currentSound = coinCollected_snd;
				break;
			case "StartRaceHonk":
				_currentSound = startRaceHonk_snd;
				break;
			case "StartRaceToot":
				_currentSound = startRaceToot_snd;
				break;
			case "FireworkShot":
				_currentSound = fireworkShot_snd;
				break;
			}
			
			
			if(_currentSound!=null){
				// Effects share one source, so a new sound cuts off the one still playing.
				m_soundSource.clip = _currentSound;
				 m_soundSource.Play ();
			}
		}
	}		
}
