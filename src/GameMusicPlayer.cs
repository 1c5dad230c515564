using UnityEngine;

/// <summary>
/// Plays the music and the shop sounds. The first copy survives scene loads; later ones destroy
/// themselves.
/// </summary>
public class GameMusicPlayer : MonoBehaviour
{
    public static GameMusicPlayer instance;

    public AudioSource music;
    public AudioSource sound;
    public AudioClip[] musicClips;
    public AudioClip coinClip;
    public AudioClip buyBoosterClip;
    public AudioClip dailyBonusClip;
    public AudioClip unlockClip;
    private int clipIndex;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            ChangeVolume(GameConfig.instance.Music);
            NextClip();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ChangeVolume(float volume)
    {
        music.volume = volume;
    }

    /// <summary>
    /// Plays the clips in turn, back to the first after the last.
    /// </summary>
    public void NextClip()
    {
        music.clip = musicClips[clipIndex];
        clipIndex = (clipIndex + 1) % musicClips.Length;
        music.Play();
    }

    public void PlayCoinSound()
    {
        PlaySound(coinClip);
    }

    public void PlayBuyBoosterSound()
    {
        PlaySound(buyBoosterClip);
    }

    public void PlayDailyBonusSound()
    {
        PlaySound(dailyBonusClip);
    }

    public void PlayUnlockSound()
    {
        PlaySound(unlockClip);
    }

    void PlaySound(AudioClip clip)
    {
        sound.PlayOneShot(clip, GameConfig.instance.Sound);
    }
}
