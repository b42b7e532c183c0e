using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// A normal sound with an audio clip, pitch, volume, and the changeable setting
/// </summary>
[System.Serializable]
public class Sound
{
    /// <summary>The clip for this sound</summary>
    public AudioClip audioClip;
    /// <summary>The volume of the sound</summary>
    [Range(0f, 1f)]
    public float volume;
    /// <summary>The pitch of the sound</summary>
    [Range(0f, 1f)]
    public float pitch;
    /// <summary>Determines if the sound is changeable</summary>
    public bool changeAble;
    /// <summary>The mixer group this sound belongs to</summary>
    public MixerGroup.Group group;
}

/// <summary>
/// A clip played on repeat until StopLoop. isPlaying and source are runtime state, hidden from the
/// inspector.
/// </summary>
[System.Serializable]
/// <summary>Sound fro something that will play in a loop</summary>
public class LoopSound
{
    /// <summary>The clip that will play in a loop</summary>
    public AudioClip loopClip;
    /// <summary>A delay before the audio source starts incase it needs to wait for other sounds to play</summary>
    public float startDelay;
    /// <summary>An delay before the audio source stops incase it needs to wait for something else incase</summary>
    public float endDelay;
    /// <summary>Determined if it is currently playing<</summary>
    [HideInInspector]
    public bool isPlaying;
    /// <summary>The audio source</summary>
    [HideInInspector]
    public AudioSource source;
    /// <summary>The volume of this sound</summary>
    [Range(0f, 1f)]
    public float volume;
}

/// <summary>
/// A clip replayed for a given duration. repeatOffset shortens the gap between replays.
/// </summary>
[System.Serializable]
/// <summary>Sound for something which will repeat</summary>
public class RepeatSound
{
    /// <summary>The clip that will play</summary>
    public AudioClip clip;
    /// <summary>An offset to make the audio repeat sooner just incase the clip has 2 seconds of blank audio</summary>
    public float repeatOffset;
    /// <summary>The volume of this sound</summary>
    [Range(0f, 1f)]
    public float volume;
    /// <summary>the audio source for this sound</summary>
    [HideInInspector]
    public AudioSource source;
    /// <summary>If this should even be repeated or something else has already played it</summary>
    public bool playOne;
}

/// <summary>
/// Throttle shared by every sound in the group. delay is the time since the group last played, and
/// soundNumber is how many of its clips are still sounding.
/// </summary>
[System.Serializable]
/// <summary>Mixer group</summary>
public class MixerGroup
{
    /// <summary>The group this is management</summary>
    public Group group;
    /// <summary>Times to how long since their has been a sound played</summary>
    [HideInInspector]
    public float delay;
    /// <summary>A variable to count how many sounds are playing at once</summary>
    [HideInInspector]
    public float soundNumber;
    /// <summary>A threshold which needs to be passed till another sound of this group can be played</summary>
    public float delayThreshold;
    /// <summary>The max amount of sounds which can be played at once</summary>
    public float soundThreshold;
    /// <summary>The different groups that can be interacted with</summary>
    public enum Group
    {
        Gun,
        BlocksHit,
        BlocksExplode,
        Explosion,
        FireStart,
        FireEnd,
        LazerStart,
        LazerEnd,
        None,
        Crits,
        Taps,
        LightningSounds,
        LightningBlockSounds,
    }
}

/// <summary>
/// Script which is responsible for playing and managing different game sounds
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Single shared instance. Extra copies destroy themselves in Awake.
    /// </summary>
    public static SoundManager instance;
    [Tooltip("All the normal sounds")]
    [SerializeField] private Sound[] sounds;
    [Tooltip("All the loop sounds")]
    [SerializeField] private LoopSound[] loopSounds;
    [Tooltip("All the Repeat sounds")]
    [SerializeField] private RepeatSound[] repeatSounds;
    [Tooltip("The pitch change, this is the percentage the pitch will adjust by")]
    [SerializeField] private float pitchChange;
    [Tooltip("The volume change this is the percentage the volume will adjust by")]
    [SerializeField] private float volumeChange;
    [SerializeField] private MixerGroup[] groups;
    [Tooltip("The setting value for the effect volume, this will determine how much of the clip plays through")]
    [SerializeField] SettingsHolder effectVol;

    /// <summary>Sets this to the instance if the instance has not been set already</summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
       foreach(MixerGroup group in groups)
        {
            // Grows every frame and is reset only when a sound in this group actually plays.
            group.delay += Time.deltaTime;
        }
    }

    /// <summary>
    /// Returns the first group with a matching enum, or null when none is configured.
    /// </summary>
    public MixerGroup ReturnGroup(Sound sound)
    {
        foreach(MixerGroup group in groups)
        {
            if(sound.group == group.group)
            {
                return group;
            }
        }
        return null;
    }

    /// <summary>
    /// Play normal sound
    /// </summary>
    /// <param name="audio">The clip which you want to play</param>
    public void PlaySound(AudioClip audio)
    {

        // The clip must be registered in sounds. The first entry with that clip decides the
        // volume, pitch and group.
        Sound sound = ReturnSound(audio);

        if (sound == null)
        {
            Debug.LogError("The clip did not match any sounds");
            return;
        }

        MixerGroup group = ReturnGroup(sound);

        // Requests are dropped silently in two cases: the group played less than delayThreshold
        // seconds ago, or soundThreshold of its clips are still sounding.
        if(group.delay < group.delayThreshold)
        {
            return;
        }

        if (group.soundNumber >= group.soundThreshold)
        {
            return;
        }

        // The timer is reset only once the sound has passed both throttles.
        group.delay = 0;

        // Each play gets its own AudioSource, which PlayClip removes after the clip ends.
        AudioSource source = gameObject.AddComponent<AudioSource>();

        // Only one of these two calls acts, depending on changeAble.
        PlayNormalSound(sound, source, group);
        PlayChangeable(sound, source, group);

    }

    /// <summary>
    /// Play normal sound
    /// </summary>
    /// <param name="audio">The clip which you want to play</param>
    public void PlaySound(AudioClip audio, float pitch)
    {

        Sound sound = ReturnSound(audio);

        if (sound == null)
        {
            Debug.LogError("The clip did not match any sounds");
            return;
        }

        MixerGroup group = ReturnGroup(sound);

        if (group.delay < group.delayThreshold)
        {
            return;
        }

        if (group.soundNumber >= group.soundThreshold)
        {
            return;
        }

        group.delay = 0;

        AudioSource source = gameObject.AddComponent<AudioSource>();

        // The extra pitch is added to the sound's own pitch only on the non-changeable path.
        // Changeable sounds ignore it.
        PlayNormalSound(sound, source, group, pitch);
        PlayChangeable(sound, source, group);

    }

    /// <summary>
    /// Plays a normal sound
    /// </summary>
    /// <param name="sound">The sound class with all the nessassary values</param>
    private void PlayNormalSound(Sound sound, AudioSource source, MixerGroup group, float pitch)
    {
        if (sound.changeAble)
        {
            return;
        }

        // Every volume is scaled by the player's effect volume setting.
        source.volume = sound.volume * effectVol.Value;
        source.pitch = sound.pitch + pitch;
        StartCoroutine(PlayClip(source, sound.audioClip, group));
    }

    /// <summary>
    /// Plays a normal sound
    /// </summary>
    /// <param name="sound">The sound class with all the nessassary values</param>
    private void PlayNormalSound(Sound sound, AudioSource source, MixerGroup group)
    {
        if (sound.changeAble)
        {
            return;
        }

        source.volume = sound.volume * effectVol.Value;

        source.pitch = sound.pitch;
        StartCoroutine(PlayClip(source, sound.audioClip, group));
    }

    private void PlayChangeable(Sound sound, AudioSource source, MixerGroup group)
    {
        if (!sound.changeAble)
        {
            return;
        }

        // pitchChange and volumeChange are fractions. With pitch 1 and pitchChange 0.1, pitch
        // varies from 0.9 to 1.1. With volume 0.5 and volumeChange 0.2, volume varies from 0.4 to
        // 0.6, before scaling by effect volume.
        float minPitch = sound.pitch - pitchChange * sound.pitch;
        float maxPitch = sound.pitch + pitchChange * sound.pitch;
        float minVol = sound.volume - volumeChange * sound.volume;
        float maxVol = sound.volume + volumeChange * sound.volume;

        source.pitch = Random.Range(minPitch, maxPitch);
        source.volume = Random.Range(minVol, maxVol) * effectVol.Value;
        StartCoroutine(PlayClip(source, sound.audioClip, group));
    }

    private IEnumerator PlayClip(AudioSource source, AudioClip clip, MixerGroup group)
    {
        // The counter covers the time the clip is audible. OnReset zeroes it because stopped
        // coroutines never reach the decrement.
        group.soundNumber++;

        source.PlayOneShot(clip);
        // Playback length stretches with pitch. A 2 s clip at pitch 0.5 needs 4 s.
        yield return new WaitForSeconds(clip.length / source.pitch);
        source.Stop();
        Destroy(source);

        group.soundNumber--;
    }

    private Sound ReturnSound(AudioClip clip)
    {
        foreach(Sound sound in sounds)
        {
            if(sound.audioClip == clip)
            {
                return sound;
            }
        }

        return null;
    }

    /// <summary>
    /// Will start playing a long audio clip which will play until told to stop
    /// </summary>
    /// <param name="clip">The clip which you want to play</param>
    public void PlayLoop(AudioClip clip)
    {
        // A loop already playing is not restarted. Any leftover source is removed before a new one
        // is made.
        LoopSound sound = FindLoop(clip);
        if (sound.isPlaying)
        {
            return;
        }

        if(sound.source != null)
        {
            Destroy(sound.source);
        }

        sound.source = gameObject.AddComponent<AudioSource>();

        sound.source.loop = true;
        sound.isPlaying = true;
        sound.source.volume = sound.volume * effectVol.Value;
        sound.source.clip = clip;
        StartCoroutine(Loop(sound));
    }

    private IEnumerator Loop(LoopSound sound)
    {
        yield return new WaitForSeconds(sound.startDelay);
        // If StopLoop completed during the start delay, the loop never starts.
        if (sound.isPlaying)
        {
            sound.source.Play();
        }
    }

    /// <summary>
    /// Stops a loop from playing
    /// </summary>
    /// <param name="clip">The clip to stop playing</param>
    public void StopLoop(AudioClip clip)
    {
        LoopSound sound = FindLoop(clip);
        if (!sound.isPlaying)
        {
            return;
        }

        StartCoroutine(LoopStop(sound));

    }

    private IEnumerator LoopStop(LoopSound sound)
    {
        yield return new WaitForSeconds(sound.endDelay);
        // isPlaying stays true through endDelay, so PlayLoop calls in that window are ignored.
        sound.isPlaying = false;

        // The source may already have been removed, for example by OnReset.
        if(sound.source != null)
        {
            sound.source.Stop();
        }

        Destroy(sound.source);
    }

    private LoopSound FindLoop(AudioClip clip)
    {
        foreach(LoopSound sound in loopSounds)
        {
            if(sound.loopClip == clip)
            {
                return sound;
            }
        }

        return null;

    }

    /// <summary>
    /// Repeat sounds bypass the mixer-group throttles. Each call gets a new source.
    /// </summary>
    public void PlayRepeat(float duration, AudioClip clip)
    {
        RepeatSound sound = FindRepeat(clip);

        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.volume = sound.volume * effectVol.Value;
        StartCoroutine(Repeat(duration, sound, source));
    }

    private IEnumerator Repeat(float duration, RepeatSound sound, AudioSource source)
    {
        float newDuration = duration;
        // With a 3 s clip and offset 0.5, a new copy starts every 2.5 s. PlayOneShot layers it
        // over the tail of the previous copy. A 6 s duration plays at 0, about 2.5 and about 5 s.
        float clipTime = sound.clip.length - sound.repeatOffset;

        source.PlayOneShot(sound.clip);

        while(newDuration > 0)
        {
            newDuration -= Time.deltaTime;
            clipTime -= Time.deltaTime;
            if(clipTime < 0)
            {
                source.PlayOneShot(sound.clip);
                clipTime = sound.clip.length - sound.repeatOffset;
            }

            yield return null;
        }

        // The source is stopped when the duration ends, cutting off any copy still sounding.
        source.Stop();
        Destroy(source);

    }

    private RepeatSound FindRepeat(AudioClip clip)
    {
        foreach(RepeatSound sound in repeatSounds)
        {
            if(sound.clip == clip)
            {
                return sound;
            }
        }

        return null;
    }

    public void OnReset()
    {
        // Coroutines stop first, so none of them touches a source after it is destroyed. The
        // counters and loop flags they would have updated are then reset by hand.
        StopAllCoroutines();

        foreach (MixerGroup group in groups)
        {
            group.soundNumber = 0;
        }

        foreach (LoopSound sound in loopSounds)
        {
            sound.isPlaying = false;
        }

        foreach (AudioSource source in GetComponents<AudioSource>())
        {
            Destroy(source);
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
