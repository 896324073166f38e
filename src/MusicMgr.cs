/*
 * Plays one background clip and one-shot effects through two AudioSources, with the clips loaded
 * from Resources by name. PlayBg with play set starts the clip at once, otherwise it only remembers
 * it for StartBgMusic. The volume setters act on what is playing.
 */
using UnityEngine;

public class MusicMgr : MonoSingleton<MusicMgr>
{
    private AudioSource _bgSource;
    private AudioSource _effectSource;

    public float BgVolume
    {
        set { BgSource.volume = value; }
    }

    public float EffectVolume
    {
        set { EffectSource.volume = value; }
    }

    private AudioSource BgSource
    {
        get
        {
            if (_bgSource == null)
            {
                _bgSource = gameObject.AddComponent<AudioSource>();
                _bgSource.loop = true;
            }
            return _bgSource;
        }
    }

    private AudioSource EffectSource
    {
        get
        {
            if (_effectSource == null)
            {
                _effectSource = gameObject.AddComponent<AudioSource>();
            }
            return _effectSource;
        }
    }

    public void PlayBg(string name, bool play, float volume)
    {
        BgSource.clip = Resources.Load<AudioClip>(name);
        BgSource.volume = volume;
        if (play)
        {
            BgSource.Play();
        }
    }

    public void StartBgMusic()
    {
        if (BgSource.clip != null)
        {
            BgSource.Play();
        }
    }

    public void StopBgMusic()
    {
        BgSource.Stop();
    }

    public void PlayEffect(string name, bool play, float volume)
    {
        AudioClip clip = Resources.Load<AudioClip>(name);
        if (play && clip != null)
        {
            EffectSource.PlayOneShot(clip, volume);
        }
    }
}
