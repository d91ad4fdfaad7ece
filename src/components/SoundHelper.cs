/*
 * Plays one-shot effects and looping background music through a single enabled instance that the
 * static methods reach. On enable it finds or creates two persistent holder objects and loads
 * track data from a text asset via SoundPlayerFunctions. It also reads the on/off sound settings
 * as volumes of 1 or 0. PlaySound and PlaySoundBackGround look up a clip by track id and play it
 * on the first AudioSource of the matching holder. FadeChangeBackGroundSound fades the looping
 * background out and starts the next track, and every static entry point does nothing while no
 * instance is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using dalbelix.data;
using UnityEngine;
using Object = UnityEngine.Object;

namespace dalbelix.components 
{
   
  [ExecuteInEditMode]
  public class SoundHelper : MonoBehaviour
  {
    /// <summary>
    /// Track ids. getAudioClip uses the id directly as an index into audioClips, so the list order
    /// must match these values.
    /// </summary>
    public const int SOUND_BUTTON_CLICK = 0;
    public const int SOUND_HERO_LEVEL_UP = 1;
    public const int SOUND_VIP_LEVEL_UP = 2;
    public const int SOUND_ACTION_ARMY_SENDING = 3;
    public const int SOUND_ACTION_TROOP_HIRE_START = 4;
    public const int SOUND_ACTION_FINISH = 5;
    public const int SOUND_CLICK_HEADQUARTERS = 6;
    public const int SOUND_NOTIFICATION_NEW_MESSAGE = 7;
    public const int SOUND_CONTROL_BANK = 8;
    public const int SOUND_ACTION_PAYMENT = 9;
    public const int SOUND_NOTIFICATION_ARMY_IS_BACK = 10;
    public const int SOUND_ACTION_SCOUT_SENDING = 11;
    public const int SOUND_ACTION_MARKET_BUY_LOT = 12;
    public const int SOUND_CLICK_WAR_ACADEMY = 13;
    public const int SOUND_CLICK_LIVING_HOUSE = 14;
    public const int SOUND_CLICK_OIL_DERRICK = 15;
    public const int SOUND_CLICK_PLASTIC_FACTORY = 16;
    public const int SOUND_CLICK_METAL_FACTORY = 17;
    public const int SOUND_CLICK_WIND_MILL = 18;
    public const int SOUND_CLICK_EXCHANGE_CENTER = 19;
    public const int SOUND_CLICK_OIL_FACTORY = 20;
    public const int SOUND_CLICK_COMMAND_CENTER = 21;
    public const int SOUND_CLICK_BARRACKS = 22;
    public const int SOUND_CLICK_AERODROME = 23;
    public const int SOUND_CLICK_LIGHT_VEHICLE_FACTORY = 24;
    public const int SOUND_CLICK_HEAVY_VEHICLE_FACTORY = 25;
    public const int SOUND_CLICK_ARTILLERY_CENTER = 26;
    public const int SOUND_CLICK_STORAGE = 27;
    public const int SOUND_CLICK_RECOVERY_CENTER = 28;
    public const int SOUND_CLICK_MARKET = 29;
    public const int SOUND_CLICK_RESEARCH_CENTER = 30;
    public const int SOUND_CLICK_INTELLIGENCE_CENTER = 31;
    public const int SOUND_CLICK_WAR_FACTORY = 32;
    public const int SOUND_NOTIFICATION_ATTACK_FAIL = 33;
    public const int SOUND_NOTIFICATION_ATTACK_WIN = 34;
    public const int SOUND_CLICK_RESOURCE_POINT = 35;
    public const int SOUND_CLICK_ELECTRIC_STATION = 36;
    public const int SOUND_ACTION_SCIENCE_START = 37;
    public const int SOUND_ACTION_BUILDING_START = 38;
    public const int SOUND_CLICK_PLASTIC_RECYCLING_FACTORY = 39;
    public const int SOUND_CLICK_METAL_RECYCLING_FACTORY = 40;
    public const int SOUND_CLICK_WALL = 41;
    public const int SOUND_NOTIFICATION_QUEST_COMPLETE = 42;
    public const int SOUND_ACTION_TAKE_REWARD = 43;
    public const int SOUND_ACTION_HERO_ATTACK_SEND = 44;
    public const int SOUND_NOTIFICATION_HERO_IS_BACK = 45;
    public const int SOUND_ACTION_TRAP_BUILD_START = 46;
    public const int SOUND_AMBIENT_CITY = 47;
    public const int SOUND_LOADING_THEME = 48;
    public const int SOUND_AMBIENT_MAP = 49;
    public const int SOUND_INTERFACE_CLOSE = 50;


    /// <summary>
    /// Set in OnEnable and cleared in OnDisable; the static methods return early while it is null.
    /// </summary>
    private static SoundHelper instance = null;
    public GameObject sceneSoundObject;
    public GameObject backgroundSoundObject;

    public List<AudioClip> audioClips = new List<AudioClip>();
    public TextAsset soundsFile;
    
    /// <summary>
    /// NonSerialized only applies to trackNames. OnEnable replaces all three dictionaries with the
    /// tables SoundPlayerFunctions loads.
    /// </summary>
    [NonSerialized]
    public Dictionary<int, string>  trackNames      = new Dictionary<int, string>();
    public Dictionary<int, double> trackLengths    = new Dictionary<int, double>();
    public Dictionary<string, List<int>> trackLists = new Dictionary<string, List<int>>();

    /// <summary>
    /// Effect volume is 0 until OnEnable reads the settings.
    /// </summary>
    private float volumeSounds;
    private float volumeBackground = 1;

    /// <summary>
    /// ExecuteInEditMode makes the lifecycle methods run in the editor too, so DontDestroyOnLoad is
    /// only called in play mode, where it keeps this GameObject across scene loads.
    /// </summary>
    private void Start()
    {
      if (Application.isPlaying)
      {
        DontDestroyOnLoad(this);
      }
    }

    void OnEnable ()
    {
      instance = this;

        // Looks up the holders by name first, so a second enable reuses the persistent objects
        // instead of creating duplicates.
        if (null == sceneSoundObject)
        {
          sceneSoundObject = GameObject.Find("DefaultSceneSoundObject");
          if (null == sceneSoundObject)
          {
            sceneSoundObject                = new GameObject();
            sceneSoundObject.name           = "DefaultSceneSoundObject";
            if (Application.isPlaying)
            {
              DontDestroyOnLoad(sceneSoundObject);
            }
          }
        }
        if (null == backgroundSoundObject)
        {
            backgroundSoundObject = GameObject.Find("BackgroundSoundObject");
            if (null == backgroundSoundObject)
            {
                backgroundSoundObject = new GameObject();
                backgroundSoundObject.name = "BackgroundSoundObject";
                if (Application.isPlaying)
                {
                    DontDestroyOnLoad(backgroundSoundObject);
                }
            }
        }
        // When nothing is assigned in the inspector, falls back to the "sounds" text asset in a
        // Resources folder.
        if (null == soundsFile)
        {
          soundsFile = Resources.Load<TextAsset>("sounds");

        }
        
      SoundPlayerFunctions.loadTrackInfo(soundsFile);

      this.trackNames = SoundPlayerFunctions.trackNames;
      this.trackLengths = SoundPlayerFunctions.trackLengths;
      this.trackLists = SoundPlayerFunctions.trackLists;

        // When game settings are not loaded, a fresh Settings object supplies the default on/off
        // flags.
        if (GameState.settings != null)
        {
            volumeSounds = GameState.settings.Sound ? 1f : 0f;
            volumeBackground = GameState.settings.Music ? 1f : 0f;
        }
        else
        {
            dalbelix.data.Settings settings = new Settings();

            volumeSounds = settings.Sound ? 1f : 0f;
            volumeBackground = settings.Music ? 1f : 0f;
        }


    }

    void OnDisable()
    {
      instance = null;
    }
    /// <summary>
    /// Stores the effect volume for later plays and updates every AudioSource already on the scene
    /// holder.
    /// </summary>
    public static void SetVolumeSounds(float volume)
    {
      if (null == instance)
      {
        return;
      }
      instance.volumeSounds = volume;
      foreach (AudioSource audio in instance.sceneSoundObject.GetComponents<AudioSource>())
      {
        if (null != audio)
        {
          audio.volume = volume;
        }
      }
    }
    /// <summary>
    /// Updates the cached background source, then every AudioSource on the same object, which
    /// includes that source.
    /// </summary>
    public static void SetVolumeBackground(float volume)
    {
      if (null == instance)
      {
        return;
      }
      instance.volumeBackground = volume;
      if(null != instance.backgroundSound)
        instance.backgroundSound.volume = volume;

            foreach (AudioSource audio in instance.backgroundSound.GetComponents<AudioSource>())
            {
                if (null != audio)
                {
                    audio.volume = volume;
                }
            }
    }

    
    /// <summary>
    /// Started on the instance, so the coroutine's lifetime follows this component.
    /// </summary>
    public static void FadeChangeBackGroundSound(int nextTrackId)
    {
      if (null == instance)
      {
        return;
      }
      instance.StartCoroutine(instance.FadeChangeBackgroundSoundprivate(nextTrackId));

    }

    private AudioSource _backgroundSound;
    /// <summary>
    /// Returns the background holder's first AudioSource, adding one if none exists, and caches it
    /// for later calls.
    /// </summary>
    private AudioSource backgroundSound
    {
        get
        {
            if (null != _backgroundSound)
                return _backgroundSound;

            _backgroundSound = backgroundSoundObject.GetComponent<AudioSource>();
            if (null != _backgroundSound)
                return _backgroundSound;
            _backgroundSound = backgroundSoundObject.AddComponent<AudioSource>();

            return _backgroundSound;
        }
    }

    public static void PlaySound(int trackId)
    {
      // Ids missing from the loaded track names are ignored.
      if (null == instance || instance.trackNames == null || false == instance.trackNames.ContainsKey(trackId))
      {
        return;
      }
      instance.StartCoroutine(instance.startPlay(trackId, instance.volumeSounds, instance.sceneSoundObject));
    }

    public static void PlaySoundBackGround(int trackId)
    {
      if (null == instance || instance.trackNames == null || false == instance.trackNames.ContainsKey(trackId))
      {
        return;
      }
            instance.StartCoroutine(instance.startPlay(trackId, instance.volumeBackground, instance.backgroundSoundObject));
    }

    /// <summary>
    /// Runs getAudioClip as a nested coroutine, then reads its last yielded value as the clip. One
    /// AudioSource per holder is reused, so a new sound replaces whatever clip that source was
    /// playing. go defaults to the scene holder.
    /// </summary>
    private IEnumerator startPlay(int trackId, float volume , GameObject go = null)
    {
      IEnumerator<AudioClip> getClip = getAudioClip(trackId);

      yield return StartCoroutine(getClip);
      AudioClip clip = getClip.Current;

      if (clip == null)
      {
        yield break;
      }

      if (null == go)
      {
        go = sceneSoundObject;
      }
      AudioSource audioSource = go.GetComponent<AudioSource>();
      if (audioSource == null)
      {
          audioSource = go.AddComponent<AudioSource>();
      }
      audioSource.volume = volume;
      audioSource.loop = false;
      audioSource.clip = clip;
      audioSource.Play();
    }

    /// <summary>
    /// Yields exactly once. It yields null when there is no instance, the id is unknown or no clips
    /// are assigned; otherwise it yields the clip at index trackId.
    /// </summary>
    private IEnumerator<AudioClip> getAudioClip(int trackId)
    {
      if (null == instance || trackNames == null || trackNames.ContainsKey(trackId) == false)
      {
        yield return null;
      }
      else
      {
        if (audioClips.Count <= 0)
        {
          yield return null;
        }
        else
        {
          yield return audioClips[trackId];
        }
      }
    }

    /// <summary>
    /// Fades out only if something is playing. Volume drops by 0.1 every 0.05 s, so from 1 it
    /// reaches 0 in ten steps, about half a second.
    /// </summary>
    IEnumerator FadeChangeBackgroundSoundprivate(int nextTrackId)
    {
      if (backgroundSound.isPlaying)
      {

        while (backgroundSound.volume > 0f)
        {
          yield return new WaitForSeconds(0.05f);
          backgroundSound.volume = Math.Max(0, backgroundSound.volume - 0.1f);
        }
        backgroundSound.Stop();
      }

      IEnumerator<AudioClip> getClip = getAudioClip(nextTrackId);

      yield return StartCoroutine(getClip);
      AudioClip clip = getClip.Current;

      // With no clip, the background stays stopped.
      if (clip == null)
      {
        yield break;
      }


      // The new track loops and starts at the stored background volume.
      backgroundSound.volume = volumeBackground;
      backgroundSound.loop = true;
      backgroundSound.clip = clip;
      backgroundSound.Play();

      // Steps the volume up by 0.1 every half second, capped at 1, for as long as it stays below
      // volumeBackground.
      while (backgroundSound.volume < volumeBackground)
      {
        yield return new WaitForSeconds(0.5f);
        backgroundSound.volume = Math.Min(1f, backgroundSound.volume + 0.1f);
      }
    }


  }
}
