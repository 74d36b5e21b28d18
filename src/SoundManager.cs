/*
 * Persistent singleton holding separate audio sources for music and effects.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    [Header("Sounds")]
    public AudioSource _musicSource;
    public AudioSource _effectSource;


    private void Awake()
    {
        instance = this;

        DontDestroyOnLoad(gameObject);
    }

    public void PlaySound(AudioClip clip)
    {
        // PlayOneShot lets several effects overlap on the one source.
        _effectSource.PlayOneShot(clip);
    }

    public void PlayMusic()
    {
        _musicSource.Play();
    }

    public void StopMusic()
    {
        _musicSource.Stop();
    }
}
