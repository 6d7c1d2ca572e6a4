using UnityEngine;

// The background music: the main menu's and the run's tracks on one source, muted when music is off.
public class SoundBackGroundManager : MonoBehaviour
{
    public static SoundBackGroundManager _this;

    public AudioSource _audioSource;
    public AudioClip _musicMainMenu;
    public AudioClip _musicGamePlay;

    private void Awake()
    {
        _this = this;
    }

    public void SetMusicStatus(bool isMusicOn)
    {
        _audioSource.mute = !isMusicOn;
    }

    public void SetBackgroundMusicMainMenu()
    {
        PlayMusic(_musicMainMenu);
    }

    public void SetBackgroundMusicGamePlay()
    {
        PlayMusic(_musicGamePlay);
    }

    public void StopBackGroundMusic()
    {
        _audioSource.Stop();
    }

    private void PlayMusic(AudioClip clip)
    {
        if (_audioSource.clip == clip && _audioSource.isPlaying)
        {
            return;
        }
        _audioSource.clip = clip;
        _audioSource.Play();
    }
}
