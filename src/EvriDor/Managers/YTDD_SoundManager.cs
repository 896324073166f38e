/*
 * Plays music and sound effects through one child AudioSource per AudioSourceType, and looks clips
 * up by name in groups built at initialization. Initialization loads and groups every clip from
 * the resources manager, creates the sources, then works out the pitch steps used for combo crush
 * sounds. Each PlaySfx overload assigns a clip to the chosen source and starts it. The overloads
 * differ in whether they pick a grouped variant, set pitch or loop, or fade between clips in a
 * coroutine. The volume methods write straight to the sources, while the fade reads saved settings
 * from PlayerPrefs as its target volume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EvriDor.Managers
{
    /// <summary>
    /// This class is to control audios.
    /// There should be:
    ///     One Audio for background music
    ///     One Audio for player sounds
    ///     Two or three Audios for ground, object and effect sounds
    ///     
    /// Other scripts can use PlaySfx() method and parse the type and clip name.
    /// The name of the clips need to be exactly the same with the key to call.
    /// For clips that have more than 1 randomized effect, clips should be named with suffix "_XXX"
    /// 
    /// </summary>
    public class YTDD_SoundManager : WSingleton<YTDD_SoundManager>
    {
        #region AudioSourceType Enum
        /// <summary>
        /// Each member's name is both the child GameObject's name and its key in sourceDict, so
        /// every call reaches a source through ToString() of one of these values.
        /// </summary>
        public enum AudioSourceType
        {
            BgMusic = 0,
            SFX_Player,
            SFX_Grounds,
            SFX_Effects_1,
            SFX_Effects_2
        }
        #endregion

        #region Clips Enum
        /// <summary>
        /// Callers pass ToString() of a member as the clip key, so each name must match a clip
        /// name, or the prefix before "_" of a variant group, or the dictionary lookup throws.
        /// </summary>
        public enum Clips
        {
            BgMusicMenu,
            BgMusicNormal,
            BgMusicStoryBeforeCombine,
            BgMusicStoryAfterCombine,
            CountDown3s,
            GameFailNormal,
            GameFailStory,
            GameWinNormal,
            GameWinStory,
            GroundBigSplit,
            GroundSmallSplit,
            PlayerJump,
            PropAcquiredUniversal,
            PropCombine
        }
        #endregion

        #region Instance Fields
        #region Public Fields
        /// <summary>
        /// Number of combo steps over which the crush pitch climbs from its base to 3. It is read
        /// once during initialization, so later changes do not alter the step size.
        /// </summary>
        public int pitchLevelAmount = 7;
        #endregion

        #region Private Fields
        private YTDD_ResourcesManager resManager;
        private YTDD_DataManager dataManager;
        /// <summary>
        /// Maps a clip name, or the shared prefix before "_", to every clip in that group in load
        /// order.
        /// </summary>
        private Dictionary<string, List<AudioClip>> audioDict;
        private Dictionary<string, AudioSource> sourceDict;
        /// <summary>
        /// The fade last started on each source, so that a new call stops only that source's fade.
        /// </summary>
        private Dictionary<AudioSource, Coroutine> fadeDict = new Dictionary<AudioSource, Coroutine>();
        private string[] sourceTypeStrings;
        private GameObject sourcePrefab;
        private float pitchPerLevel;
        private float basePitch;
        #endregion
        #endregion

        #region Instance Methods
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();

            Initialize();
        }

        /// <summary>
        /// Order matters: both dictionaries must exist before the base pitch is read from the
        /// ground source.
        /// </summary>
        private void Initialize()
        {
            resManager = WSingleton<YTDD_ResourcesManager>.Instance;
            dataManager = WSingleton<YTDD_DataManager>.Instance;

            LoadAudioClips();
            AddAudioSources();

            // The starting pitch comes from the prefab's AudioSource. If that pitch is 1 and
            // pitchLevelAmount is 7, each combo step adds (3 - 1) / 7, about 0.286.
            basePitch = sourceDict[AudioSourceType.SFX_Grounds.ToString()].pitch;
            pitchPerLevel = (3f - basePitch) / pitchLevelAmount;
        }

        /// <summary>
        /// Load audio clips from the resources manager.
        /// Use clip name as key so other scripts can call them directly.
        /// </summary>
        private void LoadAudioClips()
        {
            audioDict = new Dictionary<string, List<AudioClip>>();
            AudioClip[] clips = resManager.GetAudioClips();
            string comparisonString = null;

            for (int i = 0; i < clips.Length; i++)
            {
                // A name containing "_" starts a variant group. The do-while gathers this clip and
                // every following clip whose text before the first "_" matches, so "Hit_001" and
                // "Hit_002" are stored under "Hit". Group members must sit next to each other in
                // the array, because a prefix seen again later would be added a second time and
                // Dictionary.Add throws on a duplicate key.
                if (clips[i].name.Contains("_"))
                {
                    List<AudioClip> clipList = new List<AudioClip>();
                    string[] clipNames = clips[i].name.Split('_');

                    comparisonString = clipNames[0];

                    do
                    {
                        clipList.Add(clips[i]);
                        i++;
                    }
                    while (i < clips.Length && clips[i].name.Split('_')[0] == comparisonString);

                    audioDict.Add(clipNames[0], clipList);
                    // The do-while leaves i on the first clip outside the group. Stepping back one
                    // lets the for loop's own increment land on that clip instead of skipping it.
                    i--;
                }
                else
                {
                    // A name without "_" becomes a one-clip list under its full name, so every
                    // lookup can index [0] the same way.
                    List<AudioClip> clipList = new List<AudioClip>
                    {
                        clips[i]
                    };

                    audioDict.Add(clips[i].name, clipList);
                }
            }
        }

        private void AddAudioSources()
        {
            sourcePrefab = resManager.CreateGameObject("AudioSource_Default");
            sourceDict = new Dictionary<string, AudioSource>();
            // The enum names are kept so StopAllSfx and AdjustSfxVolume can walk every source in
            // declaration order.
            sourceTypeStrings = Enum.GetNames(typeof(AudioSourceType));

            for (int i = 0; i < sourceTypeStrings.Length; i++)
            {
                // Each source is a separate copy of the same prefab parented under this manager,
                // so all start with identical settings.
                GameObject newSource = Instantiate(sourcePrefab);
                newSource.transform.SetParent(transform);
                newSource.name = sourceTypeStrings[i];

                sourceDict.Add(sourceTypeStrings[i], newSource.GetComponent<AudioSource>());
            }
        }

        /// <summary>
        /// PlayerPrefs.GetFloat returns 0 for a missing key, so before the settings are saved a
        /// fade ends at silence.
        /// </summary>
        private float GetDefaultAudioSourceVolume(AudioSourceType sourceType)
        {
            if (sourceType == AudioSourceType.BgMusic)
                return PlayerPrefs.GetFloat("SET_MUSIC");
            else
                return PlayerPrefs.GetFloat("SET_SOUND");
        }
        #endregion

        #region Public Methods
        public int GetClipListLength(string clipName)
        {
            return audioDict[clipName].Count;
        }

        /// <summary>
        /// Play SFX using AudioSource that has default pitch.
        /// </summary>
        /// <param name="sourceType">AudioSource type.</param>
        /// <param name="clipName">AudioClip name.</param>
        public void PlaySfx(AudioSourceType sourceType, string clipName, bool isLoop)
        {
            // Only the first clip of a group is played, and the volume is left as it was.
            var source = sourceDict[sourceType.ToString()];
            source.clip = audioDict[clipName][0];
            source.pitch = 1f;
            source.loop = isLoop;
            source.Play();
        }

        public void PlaySfx(AudioSourceType sourceType, string clipName, bool isLoop, bool isFade)
        {
            var source = sourceDict[sourceType.ToString()];
            var originVolume = GetDefaultAudioSourceVolume(sourceType);

            // Only a fade on this source is cancelled, and the source is set back to the saved
            // volume it would have ended at; fades on other sources run on.
            if (fadeDict.TryGetValue(source, out Coroutine fade))
            {
                StopCoroutine(fade);
                source.volume = originVolume;
            }

            if (isFade)
            {
                fadeDict[source] = StartCoroutine(PlayFadeSfx(source, originVolume, clipName, isLoop));
            }
            else
            {
                source.clip = audioDict[clipName][0];
                source.pitch = 1f;
                source.loop = isLoop;
                source.Play();
            }
        }

        /// <summary>
        /// Fades out over one second from the saved volume, not the source's current volume. It
        /// then switches the clip, fades in over one second, and sets the exact saved volume at the
        /// end. A source that is not playing skips the fade-out and starts the new clip at once.
        /// </summary>
        private IEnumerator PlayFadeSfx(AudioSource targetSource, float originVolume, string clipName, bool isLoop)
        {
            var fadeTime = 1f;
            var elapsedTime = 0f;

            if (targetSource.isPlaying)
            {
                while (elapsedTime < fadeTime)
                {
                    elapsedTime += Time.deltaTime;
                    // elapsedTime / fadeTime goes past 1 on the last frame; Mathf.Lerp clamps t to
                    // 0–1, so the volume stops at exactly 0.
                    targetSource.volume = Mathf.Lerp(originVolume, 0f, elapsedTime / fadeTime);
                    yield return null;
                }
            }

            targetSource.clip = audioDict[clipName][0];
            targetSource.pitch = 1f;
            targetSource.loop = isLoop;
            targetSource.Play();

            elapsedTime = 0f;
            while (elapsedTime < fadeTime)
            {
                elapsedTime += Time.deltaTime;
                targetSource.volume = Mathf.Lerp(0f, originVolume, elapsedTime / fadeTime);
                yield return null;
            }

            targetSource.volume = originVolume;
        }

        /// <summary>
        /// Call this when you multiple same kind of clips to choose from.
        /// Not to use for playing tons of background sounds, use pooling system instead.
        /// Play SFX using AudioSource that has default pitch.
        /// </summary>
        /// <param name="sourceType">AudioSource type.</param>
        /// <param name="clipName">AudioClip name.</param>
        /// <param name="index">AudioClip index in this clip's list.</param>
        /// <remarks>Index starts at 0.</remarks>
        public void PlaySfx(AudioSourceType sourceType, string clipName, int index)
        {
            var source = sourceDict[sourceType.ToString()];

            // Indices at or past the end are clamped: with three variants, index 5 plays index 2
            // and logs a warning. Loop is not set here, so the source keeps whatever loop flag an
            // earlier call left.
            if (index >= audioDict[clipName].Count)
            {
                index = audioDict[clipName].Count - 1;
                Debug.LogWarning($"Input index for {clipName} List is out of range. Playing clip of the last index.");
            }

            source.clip = audioDict[clipName][index];
            source.pitch = 1f;
            source.Play();
        }

        /// <summary>
        /// Call this when you multiple same kind of clips to choose from and also want to modify the pitch.
        /// </summary>
        /// <param name="sourceType">AudioSource type.</param>
        /// <param name="clipName">AudioClip name.</param>
        /// <param name="index">AudioClip index in this clip's list.</param>
        /// <param name="pitch">Desired pitch.</param>
        /// <remarks>Index starts at 0.</remarks>
        public void PlaySfx(AudioSourceType sourceType, string clipName, int index, float pitch)
        {
            var source = sourceDict[sourceType.ToString()];

            if (index >= audioDict[clipName].Count)
            {
                index = audioDict[clipName].Count - 1;
                Debug.LogWarning($"Input index for {clipName} List is out of range. Playing clip of the last index.");
            }

            source.clip = audioDict[clipName][index];
            source.pitch = pitch;
            source.Play();
        }

        /// <summary>
        /// Stop the specified audio source's sound.
        /// </summary>
        /// <param name="sourceType">AudioSource type.</param>
        public void StopSfx(AudioSourceType sourceType)
        {
            sourceDict[sourceType.ToString()].Stop();
        }

        /// <summary>
        /// Stop all audio sources.
        /// </summary>
        public void StopAllSfx()
        {
            for (int i = 0; i < sourceTypeStrings.Length; i++)
            {
                sourceDict[sourceTypeStrings[i]].Stop();
            }
        }

        /// <summary>
        /// Used to adjust background music volume.
        /// </summary>
        /// <param name="volume">Desired volume.</param>
        public void AdjustMusicVolume(float volume)
        {
            sourceDict[AudioSourceType.BgMusic.ToString()].volume = volume;
        }

        /// <summary>
        /// Used to adjust all other audio sources except background music.
        /// </summary>
        /// <param name="volume">Desired volume.</param>
        public void AdjustSfxVolume(float volume)
        {
            for (int i = 0; i < sourceTypeStrings.Length; i++)
            {
                // The loop walks the enum name strings, so it compares names; BgMusic is the one
                // source left at its own volume.
                if (sourceTypeStrings[i] != AudioSourceType.BgMusic.ToString())
                {
                    sourceDict[sourceTypeStrings[i]].volume = volume;
                }
            }
        }

        /// <summary>
        /// Used to adjust specified audio source volume.
        /// </summary>
        /// <param name="sourceType">Desired AudioSource.</param>
        /// <param name="volume">Desired volume.</param>
        public void AdjustAudioSourceVolume(AudioSourceType sourceType, float volume)
        {
            sourceDict[sourceType.ToString()].volume = volume;
        }

        /// <summary>
        /// Raises the ground source's pitch one step per call while the combo count is from 1 to
        /// pitchLevelAmount, holds it above that, and resets it to basePitch at a count of 0. With
        /// base 1 and seven steps, the seventh combo crush reaches about 3. Each step adds to the
        /// source's current pitch, so any other PlaySfx on SFX_Grounds that sets pitch 1 changes
        /// where the next step starts.
        /// </summary>
        public void PlayCrushSfx()
        {
            if (dataManager.CurrentComboBlockCount == 0)
            {
                PlaySfx(AudioSourceType.SFX_Grounds, Clips.GroundSmallSplit.ToString(), 0, basePitch);
            }
            else
            {
                if (dataManager.CurrentComboBlockCount <= pitchLevelAmount)
                {
                    PlaySfx(AudioSourceType.SFX_Grounds, Clips.GroundSmallSplit.ToString(), 0, sourceDict[AudioSourceType.SFX_Grounds.ToString()].pitch + pitchPerLevel);
                }
                else
                {
                    PlaySfx(AudioSourceType.SFX_Grounds, Clips.GroundSmallSplit.ToString(), 0, sourceDict[AudioSourceType.SFX_Grounds.ToString()].pitch);
                }
            }
        }
        #endregion
    }
}
