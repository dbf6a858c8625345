/*
 * Plays the game's music and sound effects through a MusicManager component; the first one to run
 * Awake is stored in a static instance that every static Play and Stop method reads. Awake builds
 * a pool of child AudioSources, starting with one looping source for the music theme and one for
 * ambient sound. Both sit in the same list from which GetFreeAudio hands out idle sources for
 * one-shot and looped effects, creating another source when none is idle. Enable flags decide what
 * may play, while the two volumes live in static fields backed by PlayerPrefs and are applied to
 * the theme, the ambient source or each one-shot call. Positional effects do not use the pool and
 * go through AudioSource.PlayClipAtPoint. Awake must have run before any static call, because
 * those methods read the instance and the theme and ambient sources it creates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace SollaRix.Client.UI
{
    /// <summary>
    /// Менеджер проигрывания музыки и звуков.
    /// </summary>
    [RequireComponent(typeof(AudioListener))]
    public sealed class MusicManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned only by the first Awake; later components still build their own pools, but
        /// every static call is routed to this one.
        /// </summary>
        private static MusicManager _instance;

        //Проигрование музыки
        [SerializeField] private bool _enableMusic;
        /// <summary>
        /// Serialized so the starting state can be set in the Inspector; the properties below
        /// change these flags at run time and also start or stop the matching sources.
        /// </summary>
        [SerializeField] private bool _enableSounds;

        /// <summary>
        /// Turning music off stops the theme but keeps its clip, so turning it back on re-applies
        /// MusicVolume and restarts the same clip from its beginning.
        /// </summary>
        public bool MusicEnabled
        {
            get { return _enableMusic; }
            set
            {
                _enableMusic = value;
                if (!_enableMusic)
                {
                    if (_theme != null)
                    {
                        _theme.Stop();
                    }
                }
                else
                {
                    if (_theme != null)
                    {
                        _theme.volume = MusicVolume;
                        _theme.Play();
                    }
                }
            }
        }
        /// <summary>
        /// Turning sounds off stops every pooled source except the theme (looped effects and the
        /// ambient source included); turning them on restarts only ambient, so effects stopped here
        /// stay silent until they are played again.
        /// </summary>
        public bool SoundsEnabled
        {
            get { return _enableSounds; }
            set
            {
                _enableSounds = value;
                if (!_enableSounds)
                {
                    // The pool is read through the static instance, so the sources stopped are
                    // those of the first registered component.
                    if (_instance != null)
                    {
                        foreach (var item in _instance._audioList)
                        {
                            if (item != _theme)
                            {
                                item.Stop();
                            }
                        }
                        if (_ambient != null)
                        {
                            _ambient.Stop();
                        }
                    }
                }
                else
                {
                    if (_ambient != null)
                    {
                        _ambient.volume = SoundVolume;
                        _ambient.Play();
                    }
                }
            }
        }

        /// <summary>
        /// -1 lies outside the 0..1 range, so the first read of each volume loads it from
        /// PlayerPrefs or falls back to 1.
        /// </summary>
        private static float _soundVolume = -1;
        private static float _musicVolume = -1;

        /// <summary>
        /// Loaded lazily and cached; a cached value outside 0..1 counts as not loaded and is read
        /// from PlayerPrefs again on every get. The setter does not clamp, so after setting 1.5 the
        /// stored key is 1.5 and each read reloads and returns 1.5.
        /// </summary>
        public static float SoundVolume
        {
            get
            {
                if (_soundVolume < 0 || _soundVolume > 1)
                {
                    if (PlayerPrefs.HasKey("SoundVolume"))
                    {
                        _soundVolume = PlayerPrefs.GetFloat("SoundVolume");
                    }
                    else
                    {
                        _soundVolume = 1;
                    }
                }
                return _soundVolume;
            }
            // Persists the value at once and updates the ambient source; one-shot sounds pick up
            // the new level on their next PlaySound call, and those already playing keep the level
            // they started with.
            set
            {
                _soundVolume = value;
                PlayerPrefs.SetFloat("SoundVolume", _soundVolume);

                if (_ambient != null)
                {
                    _ambient.volume = _soundVolume;
                }
            }
        }
        /// <summary>
        /// Uses the same lazy PlayerPrefs load and 0..1 range check as SoundVolume, under its own
        /// key.
        /// </summary>
        public static float MusicVolume
        {
            get
            {
                if (_musicVolume < 0 || _musicVolume > 1)
                {
                    if (PlayerPrefs.HasKey("MusicVolume"))
                    {
                        _musicVolume = PlayerPrefs.GetFloat("MusicVolume");
                    }
                    else
                    {
                        _musicVolume = 1;
                    }
                }
                return _musicVolume;
            }
            // Applied to the theme immediately, even while music is disabled, so the right level
            // is already set when music resumes.
            set
            {
                _musicVolume = value;
                PlayerPrefs.SetFloat("MusicVolume", _musicVolume);

                if (_theme != null)
                {
                    _theme.volume = _musicVolume;
                }
            }
        }      

        /// <summary>
        /// Static entry point that forwards to the instance's MusicEnabled setter, then, when
        /// enabling, calls Play on the static theme, which is the source created by the most recent
        /// Awake.
        /// </summary>
        public static void SetMusicEnabled(bool value)
        {
            if (_instance != null)
            {
                _instance.MusicEnabled = value;
            }
            if (value)
            {
                _theme.Play();
            }
        }
        /// <summary>
        /// Forwards to SoundsEnabled on the static instance; if no instance has registered yet, the
        /// call does nothing.
        /// </summary>
        public static void SetSoundEnabled(bool value)
        {
            if (_instance != null)
            {
                _instance.SoundsEnabled = value;
            }
        }

        /// <summary>
        /// Registers the first instance and builds this component's pool. The theme and ambient
        /// sources are created first and set to loop, and both are added to _audioList, which is
        /// why GetFreeAudio and the SoundsEnabled setter exclude them.
        /// </summary>
        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }

            // The list is created before GetNewAudio runs, because that method appends each new
            // source to it.
            _audioList = new List<AudioSource>();
            _theme = GetNewAudio();
            _theme.loop = true;

            _ambient = GetNewAudio();
            _ambient.loop = true;
        }

        // ****************************************************************************
        //                   SOUNDS
        // ****************************************************************************

        public AudioClip Dummy;

        /// <summary>
        /// Clips assigned in the Inspector; when a clip is left empty, its Play method logs the
        /// name and returns without playing.
        /// </summary>
        public AudioClip LogoSound;
        public AudioClip ButtonTapSound;
        public AudioClip GoldCollectingSound;
        public AudioClip ElexirCollectingSound;
        public AudioClip GoldFillSound;
        public AudioClip ElexirFillSound;
        public AudioClip BuildingSelectSound;
        public AudioClip TrapSelectSound;
        public AudioClip PropSelectSound;
        public AudioClip ObjectMoveSound;
        public AudioClip BuidingSetSound;
        public AudioClip TrapSetSound;
        public AudioClip ObjectSetWrongSound;
        public AudioClip ObjectBuildingStartSound;
        public AudioClip ObjectBuildingFinishSound;
        public AudioClip UpgradeOrSpeedUpSound;
        public AudioClip ScreenChangeSound;


        // ------ Traps

        public AudioClip TrapDestructionSound;
        /// <summary>
        /// Trap clips: those whose Play method takes a Vector3 are played at that world position,
        /// and the rest go through the pool.
        /// </summary>
        public AudioClip TrapCoalsStepSound;
        public AudioClip TrapHiddenSpikesAppearSound;
        public AudioClip TrapBallistaShootSound;
        public AudioClip TrapDiscthrowerShootSound;
        public AudioClip TrapHiddenArrowsAppearSound;
        public AudioClip TrapHiddenArrowsShootSound;
        public AudioClip TrapMinesExplosionSound;
        public AudioClip TrapThreadmillStepSound;
        public AudioClip TrapBallistaArrowDestructionSound;
        public AudioClip TrapDiscthrowerDiscDestructionSound;

        /// <summary>
        /// Character and raid clips, all played through the pooled sources; the steps clip loops,
        /// and both the steps and burning clips have Stop methods that find their sources by clip.
        /// </summary>
        public AudioClip CharacterDeathSound;
        public AudioClip CharacterStepsSound;
        public AudioClip CharacterJumpSound;
        public AudioClip CharacterTumbleSound;
        public AudioClip CharacterWallHitSound;
        public AudioClip CharacterTrapDamageHitSound;
        public AudioClip CharacterTrapTaserHitSound;
        public AudioClip CharacterBurningSound;
        public AudioClip CharacterUltimateUsageSound;
        public AudioClip CharacterGoldCollectSound;
        public AudioClip CharacterStorageGoldCollectSound;
        public AudioClip CharacterElexirCollectSound;
        public AudioClip CharacterStorageElexirCollectSound;
        public AudioClip CharacterStarAchievedSound;
        public AudioClip RaidResultsIconAppearSound;




        /// <summary>
        /// Every source this component creates, theme and ambient included; GetFreeAudio reuses
        /// idle entries, and the Stop methods search the list by clip.
        /// </summary>
        List<AudioSource> _audioList;
        GameObject _audioSourceObject;
        /// <summary>
        /// Static so that static methods can reach them without going through the instance; each
        /// Awake points them at the sources it has just created.
        /// </summary>
        static AudioSource _theme;
        static AudioSource _ambient;


        /// <summary>
        /// Returns the first pooled source that is idle and is neither the theme nor ambient;
        /// otherwise it creates a new child source and adds it to the pool, so the pool never
        /// shrinks. For example, with theme, ambient and two busy effect sources, the next effect
        /// adds a fifth source.
        /// </summary>
        AudioSource GetFreeAudio()
        {
            foreach (var item in _audioList)
            {
                // The theme and ambient are in this list, so they are skipped here to keep their
                // clip and loop intact while stopped.
                if (!item.isPlaying && item != _theme && item != _ambient)
                {
                    return item;
                }
            }

            // Parented to this component's GameObject, so the pooled sources are destroyed along
            // with it.
            GameObject gameObject = new GameObject("CachedAudioSource");
            gameObject.transform.parent = transform;

            AudioSource audio = gameObject.AddComponent<AudioSource>();
            _audioList.Add(audio);

            return audio;
        }

        /// <summary>
        /// Unlike GetFreeAudio, this always creates a new source; Awake uses it for the theme and
        /// ambient, and both then stay in the pool.
        /// </summary>
        AudioSource GetNewAudio()
        {
            GameObject gameObject = new GameObject("NewAudioSource");
            gameObject.transform.parent = transform;

            AudioSource audio = gameObject.AddComponent<AudioSource>();
            _audioList.Add(audio);

            return audio;
        }

        /// <summary>
        /// Checks SoundsEnabled before the null check, so a missing clip is reported only while
        /// sounds are on. PlayOneShot takes SoundVolume as a per-call scale and leaves the pooled
        /// source's own volume unchanged.
        /// </summary>
        public static void PlaySound(AudioClip clip, string clipName)
        {
            if (_instance.SoundsEnabled)
            {
                if (clip == null)
                {
                    Debug.LogWarning(clipName + " not found");
                    return;
                }
                _instance.GetFreeAudio().PlayOneShot(clip, SoundVolume);
            }
        }

        /// <summary>
        /// Sets the clip and the loop flag on a pooled source, so that source plays until something
        /// stops it and, while it plays, GetFreeAudio never hands it out again.
        /// </summary>
        public static void PlaySoundLooped(AudioClip clip, string clipName)
        {
            if (_instance.SoundsEnabled)
            {
                if (clip == null)
                { 
                    Debug.LogWarning(clipName + " not found");
                    return;
                }
                var src = _instance.GetFreeAudio();
                src.clip = clip;
                src.loop = true;
                src.Play();
            }
        }

        /// <summary>
        /// PlayClipAtPoint creates its own temporary source at the given position, so these sounds
        /// stay outside the pool, and neither the Stop methods nor turning sounds off can reach
        /// them.
        /// </summary>
        public static void PlaySoundAtPoint(AudioClip clip, string clipName, Vector3 position)
        {
            if (_instance.SoundsEnabled)
            {
                if (clip == null)
                {
                    Debug.LogWarning(clipName + " not found");
                    return;
                }
                AudioSource.PlayClipAtPoint(clip, position, SoundVolume);
            }
        }

        /// <summary>
        /// Swaps the clip on the single theme source, so only one track plays at a time. When music
        /// is off the request is dropped, and turning music back on later resumes whatever clip the
        /// theme last held.
        /// </summary>
        private static void PlayMusic(AudioClip clip, string clipName)
        {
            if (_instance.MusicEnabled)
            {
                if (clip == null)
                {
                    Debug.LogWarning(clipName + " not found");
                    return;
                }

                _theme.Stop();

                _theme.clip = clip;
                _theme.volume = MusicVolume;
                _theme.Play();
            }
        }

        /// <summary>
        /// Ambient is gated by SoundsEnabled rather than MusicEnabled and uses SoundVolume; like
        /// PlayMusic, it replaces the clip on its single looping source.
        /// </summary>
        private static void PlayAmbient(AudioClip clip, string clipName)
        {
            if (_instance.SoundsEnabled)
            {
                if (clip == null)
                {
                    Debug.LogWarning(clipName + " not found");
                    return;
                }

                _ambient.Stop();

                _ambient.clip = clip;
                _ambient.volume = SoundVolume;
                _ambient.Play();
            }
        }

        /// <summary>
        /// Plays a source owned by the caller at the current SoundVolume; that source is not in the
        /// pool, so turning sounds off does not stop it.
        /// </summary>
        public static void StartContinousSound(AudioSource source)
        {
            if (_instance.SoundsEnabled)
            {
                source.volume = SoundVolume;
                source.Play();
            }
        }

        /// <summary>
        /// Stops ambient regardless of the enable flags; the clip is kept, so enabling sounds
        /// afterwards starts it again.
        /// </summary>
        public static void StopAmbient()
        {
            _ambient.Stop();
        }

        public static void Play()
        {
            PlaySound(_instance.Dummy, "Dummy");
        }

        /// <summary>
        /// Each wrapper below passes a serialized clip and its name to PlaySound, which logs that
        /// name as a warning when the clip is missing and sounds are on.
        /// </summary>
        public static void PlayLogoSound()
        {
            PlaySound(_instance.LogoSound, "LogoSound");
        }

        public static void PlayButtonTapSound()
        {
            PlaySound(_instance.ButtonTapSound, "ButtonTapSound");
        }

        public static void PlayGoldCollectingSound()
        {
            PlaySound(_instance.GoldCollectingSound, "GoldCollectingSound");
        }

        public static void PlayElexirCollectingSound()
        {
            PlaySound(_instance.ElexirCollectingSound, "ElexirCollectingSound");
        }

        public static void PlayGoldFillSound()
        {
            PlaySound(_instance.GoldFillSound, "GoldFillSound");
        }

        public static void PlayElexirFillSound()
        {
            PlaySound(_instance.ElexirFillSound, "ElexirFillSound");
        }

        public static void PlayBuildingSelectSound()
        {
            PlaySound(_instance.BuildingSelectSound, "BuildingSelectSound");
        }

        public static void PlayTrapSelectSound()
        {
            PlaySound(_instance.TrapSelectSound, "TrapSelectSound");
        }

        public static void PlayPropSelectSound()
        {
            PlaySound(_instance.PropSelectSound, "PropSelectSound");
        }

        public static void PlayObjectMoveSound()
        {
            PlaySound(_instance.ObjectMoveSound, "ObjectMoveSound");
        }
      
        public static void PlayBuidingSetSound()
        {
            PlaySound(_instance.BuidingSetSound, "BuidingSetSound");
        }

        public static void PlayTrapSetSound()
        {
            PlaySound(_instance.TrapSetSound, "TrapSetSound");
        }

        public static void PlayObjectBuildingStartSound()
        {
            PlaySound(_instance.ObjectBuildingStartSound, "ObjectBuildingStartSound");
        }

        public static void PlayObjectBuildingFinishSound()
        {
            PlaySound(_instance.ObjectBuildingFinishSound, "ObjectBuildingFinishSound");
        }

        public static void PlayObjectSetWrongSound()
        {
            PlaySound(_instance.ObjectSetWrongSound, "ObjectSetWrongSound");
        }
       
        public static void PlayUpgradeOrSpeedUpSound()
        {
            PlaySound(_instance.UpgradeOrSpeedUpSound, "UpgradeOrSpeedUpSound");
        }

        public static void PlayScreenChangeSound()
        {
            PlaySound(_instance.ScreenChangeSound, "ScreenChangeSound");
        }    

        /// <summary>
        /// City builder ambience goes through PlayAmbient and replaces whatever loop the ambient
        /// source was holding.
        /// </summary>
        public static void PlayAmbientSound()
        {
            PlayAmbient(_instance.CityBuilderAmbient, "CityBuilderAmbient");
        }

        // ------ Traps

        public static void PlayTrapDestructionSound(Vector3 position)
        {
            // Trap and character wrappers check the clip themselves with Debug.Log, so a missing
            // clip is logged even while sounds are off.
            if (_instance.TrapDestructionSound == null)
            {
                Debug.Log("TrapDesctructionSound isn't assingned");
                return;
            }
            PlaySoundAtPoint(_instance.TrapDestructionSound, "TrapDesctructionSound", position);
        }

        public static void PlayTrapCoalsStepSound()
        {
            if (_instance.TrapCoalsStepSound == null)
            {
                Debug.Log("TrapCoalsStepSound isn't assingned");
                return;
            }
            PlaySound(_instance.TrapCoalsStepSound, "TrapCoalsStepSound");
        }

        public static void PlayTrapHiddenSpikesAppearSound()
        {
            if (_instance.TrapHiddenSpikesAppearSound == null)
            {
                Debug.Log("TrapHiddenSpikesAppearSound isn't assingned");
                return;
            }
            PlaySound(_instance.TrapHiddenSpikesAppearSound, "TrapHiddenSpikesAppearSound");
        }

        public static void PlayTrapBallstaShootSound(Vector3 position)
        {
            if (_instance.TrapBallistaShootSound == null)
            {
                Debug.Log("TrapBallistaShootSound isn't assingned");
                return;
            }
            // Ballista and disc thrower shots and destructions are positional and pass the
            // caller's world position on to PlaySoundAtPoint.
            PlaySoundAtPoint(_instance.TrapBallistaShootSound, "TrapBallistaShootSound", position);
        }

        public static void PlayTrapDiscthrowerShootSound(Vector3 position)
        {
            if (_instance.TrapDiscthrowerShootSound == null)
            {
                Debug.Log("TrapDiscthrowerShootSound isn't assingned");
                return;
            }
            PlaySoundAtPoint(_instance.TrapDiscthrowerShootSound, "TrapDiscthrowerShootSound", position);
        }

        public static void PlayTrapHiddenArrowsAppearSound()
        {
            if (_instance.TrapHiddenArrowsAppearSound == null)
            {
                Debug.Log("TrapHiddenArrowsAppearSound isn't assingned");
                return;
            }
            PlaySound(_instance.TrapHiddenArrowsAppearSound, "TrapHiddenArrowsAppearSound");
        }

        public static void PlayTrapHiddenArrowsShootSound()
        {
            if (_instance.TrapHiddenArrowsShootSound == null)
            {
                Debug.Log("TrapHiddenArrowsShootSound isn't assingned");
                return;
            }
            PlaySound(_instance.TrapHiddenArrowsShootSound, "TrapHiddenArrowsShootSound");
        }

        public static void PlayTrapMinesExplosionSound()
        {
            if (_instance.TrapMinesExplosionSound == null)
            {
                Debug.Log("TrapMinesExplosionSound isn't assingned");
                return;
            }
            PlaySound(_instance.TrapMinesExplosionSound, "TrapMinesExplosionSound");
        }

        public static void PlayTrapThreadmillStepSound()
        {
            if (_instance.TrapThreadmillStepSound == null)
            {
                Debug.Log("TrapThreadmillStepSound isn't assingned");
                return;
            }
            PlaySound(_instance.TrapThreadmillStepSound, "TrapThreadmillStepSound");
        }

        public static void PlayTrapBallistaArrowDestructionSound(Vector3 position)
        {
            if (_instance.TrapBallistaArrowDestructionSound == null)
            {
                Debug.Log("TrapBallistaArrowDestructionSound isn't assingned");
                return;
            }
            PlaySoundAtPoint(_instance.TrapBallistaArrowDestructionSound, "TrapBallistaArrowDestructionSound", position);
        }

        public static void PlayTrapDiscthrowerDiscDestructionSound(Vector3 position)
        {
            if (_instance.TrapDiscthrowerDiscDestructionSound == null)
            {
                Debug.Log("TrapDiscthrowerDiscDestructionSound isn't assingned");
                return;
            }
            PlaySoundAtPoint(_instance.TrapDiscthrowerDiscDestructionSound, "TrapDiscthrowerDiscDestructionSound", position);
        }
        
        // ------ Character

        public static void PlayCharacterDeathSound()
        {
            if (_instance.CharacterDeathSound == null)
            {
                Debug.Log("CharacterDeathSound isn't assingned");
                return;
            }
            PlaySound(_instance.CharacterDeathSound, "CharacterDeathSound");
        }

        public static void PlayCharacterStepsSound()
        {
            if (_instance.CharacterStepsSound == null)
            {
                Debug.Log("CharacterStepsSound isn't assingned");
                return;
            }
            // Uses the looping path, so each call takes another pooled source;
            // StopCharacterStepsSound stops every looping source holding this clip.
            PlaySoundLooped(_instance.CharacterStepsSound, "CharacterStepsSound");
        }

        /// <summary>
        /// Needs the same clip reference that PlayCharacterStepsSound used, because sources are
        /// matched by that reference.
        /// </summary>
        public static void StopCharacterStepsSound()
        {
            if (_instance.CharacterStepsSound == null)
            {
                Debug.Log("CharacterStepsSound isn't assingned");
                return;
            }

            // Finds the sources by clip and loop; a source that has finished still keeps its clip,
            // so every looping match is stopped.
            foreach (var audioSource in _instance._audioList.Where(src => src.clip == _instance.CharacterStepsSound && src.loop))
            {
                audioSource.Stop();
                // Clearing loop keeps the clip on the source but drops it from this filter on
                // later calls and leaves it free for reuse.
                audioSource.loop = false;
            }
        }

        public static void PlayCharacterJumpSound()
        {
            if (_instance.CharacterJumpSound == null)
            {
                Debug.Log("CharacterJumpSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterJumpSound, "CharacterJumpSound");
        }

        public static void PlayCharacterTumbleSound()
        {
            if (_instance.CharacterTumbleSound == null)
            {
                Debug.Log("CharacterTumbleSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterTumbleSound, "CharacterTumbleSound");
        }

        public static void PlayCharacterWallHitSound()
        {
            if (_instance.CharacterWallHitSound == null)
            {
                Debug.Log("CharacterWallHitSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterWallHitSound, "CharacterWallHitSound");
        }

        public static void PlayCharacterTrapDamageHitSound()
        {
            if (_instance.CharacterTrapDamageHitSound == null)
            {
                Debug.Log("CharacterTrapDamageHitSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterTrapDamageHitSound, "CharacterTrapDamageHitSound");
        }

        public static void PlayCharacterTrapTaserHitSound()
        {
            if (_instance.CharacterTrapTaserHitSound == null)
            {
                Debug.Log("CharacterTrapTaserHitSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterTrapTaserHitSound, "CharacterTrapTaserHitSound");
        }
        
        public static void PlayCharacterBurningSound()
        {
            if (_instance.CharacterBurningSound == null)
            {
                Debug.Log("CharacterBurningSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterBurningSound, "CharacterBurningSound");
        }

        public static void StopCharacterBurningSound()
        {
            if (_instance.CharacterBurningSound == null)
            {
                Debug.Log("CharacterBurningSound isn't assigned");
                return;
            }

            // FirstOrDefault stops at most one source, the first in pool order whose clip field
            // holds the burning clip.
            var audioSource = _instance._audioList.FirstOrDefault(src => src.clip == _instance.CharacterBurningSound);

            if (audioSource != null)
            {
                audioSource.Stop();
            }
        }

        public static void PlayCharacterUltimateUsageSound()
        {
            if (_instance.CharacterUltimateUsageSound == null)
            {
                Debug.Log("CharacterUltimateUsageSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterUltimateUsageSound, "CharacterUltimateUsageSound");
        }

        public static void PlayCharacterGoldCollectSound()
        {
            if (_instance.CharacterGoldCollectSound == null)
            {
                Debug.Log("CharacterGoldCollectSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterGoldCollectSound, "CharacterGoldCollectSound");
        }

        public static void PlayCharacterStorageGoldCollectSound()
        {
            if (_instance.CharacterStorageGoldCollectSound == null)
            {
                Debug.Log("CharacterStorageGoldCollectSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterStorageGoldCollectSound, "CharacterStorageGoldCollectSound");
        }

        public static void PlayCharacterElexirCollectSound()
        {
            if (_instance.CharacterElexirCollectSound == null)
            {
                Debug.Log("CharacterElexirCollectSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterElexirCollectSound, "CharacterElexirCollectSound");
        }

        public static void PlayCharacterStorageElixirCollectSound()
        {
            if (_instance.CharacterStorageElexirCollectSound == null)
            {
                Debug.Log("CharacterStorageElexirCollectSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterStorageElexirCollectSound, "CharacterStorageElexirCollectSound");
        }

        public static void PlayCharacterStarAchievedSound()
        {
            if (_instance.CharacterStarAchievedSound == null)
            {
                Debug.Log("CharacterStarAchievedSound isn't assigned");
                return;
            }
            PlaySound(_instance.CharacterStarAchievedSound, "CharacterStarAchievedSound");
        }
        
        public static void PlayRaidResultsIconAppearSound()
        {
            if (_instance.RaidResultsIconAppearSound == null)
            {
                Debug.Log("RaidResultsIconAppearSound isn't assigned");
                return;
            }
            PlaySound(_instance.RaidResultsIconAppearSound, "RaidResultsIconAppearSound");
        }

        // ****************************************************************************
        //                   MUSIC
        // ****************************************************************************

        public AudioClip IntroMusic;
        public AudioClip CityBuilderMusic;
        public AudioClip MapMusic;
        public AudioClip RaidMusic;
        public AudioClip VictoryMusic;
        public AudioClip DefeatMusic;

        /// <summary>
        /// Played on the ambient source by PlayAmbientSound.
        /// </summary>
        public AudioClip CityBuilderAmbient;

        /// <summary>
        /// Intro, city builder, map and raid tracks replace the clip on the looping theme via
        /// PlayMusic and are gated by MusicEnabled.
        /// </summary>
        public static void PlayIntroMusic()
        {
            PlayMusic(_instance.IntroMusic, "IntroMusic");
        }

        public static void PlayCityBuilderMusic()
        {
            PlayMusic(_instance.CityBuilderMusic, "CityBuilderMusic");
        }

        public static void PlayMapMusic()
        {
            PlayMusic(_instance.MapMusic, "MapMusic");
        }

        public static void PlayRaidMusic()
        {
            PlayMusic(_instance.RaidMusic, "RaidMusic");
        }

        /// <summary>
        /// Victory and defeat clips go through PlaySound instead, so they play once on a pooled
        /// source at SoundVolume, are gated by SoundsEnabled, and leave the theme playing.
        /// </summary>
        public static void PlayVictoryMusic()
        {
            PlaySound(_instance.VictoryMusic, "VictoryMusic");
        }

        public static void PlayDefeatMusic()
        {
            PlaySound(_instance.DefeatMusic, "DefeatMusic");
        }
    }
}
