/*
 * Plays one looping music track and short one-shot clips from a lazily created singleton kept
 * across scene loads. Music and sound levels are stored as 0–100 integers in PlayerPrefs and
 * turned into 0–1 volumes. playLoop and pauseLoop only set a flag that Update acts on each frame,
 * and Update also destroys finished one-shot sources.
 */
using System;
using System.Collections;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    [NonSerializedAttribute]
    static MusicManager defaultMusicManager;

    [NonSerializedAttribute]
    static GameObject musicManagerObject;

    [NonSerializedAttribute]
    static AudioSource loopMusicManagerSoundComponent;

    protected bool playedLoop = false;
    protected AudioClip loopMusic;
    protected ArrayList musicManagerSoundComponent = new ArrayList();

    // DefaultMusicManager has to be initialized before playing
    public static MusicManager DefaultMusicManager()
    {
        // Unity's object check also treats a destroyed component as absent, so a new object and
        // both components are created again then.
        if (!defaultMusicManager)
        {
            musicManagerObject = new GameObject("Default Music Manager");
            defaultMusicManager = (MusicManager)musicManagerObject.AddComponent(typeof(MusicManager));
            // The loop source is created only here and is shared through a static field.
            loopMusicManagerSoundComponent = (AudioSource)musicManagerObject.AddComponent(typeof(AudioSource));
        }

        // Make it not be destroyed automatically when loading new scenes
        DontDestroyOnLoad(musicManagerObject);
        return defaultMusicManager;
    }

    public virtual int getActivateMusic()
    {
        // Levels run 0–100, and 100 is returned when nothing has been saved.
        return PlayerPrefs.GetInt("music_activate", 100);
    }

    public virtual void setActivateMusic(int _activateMusic)
    {
        PlayerPrefs.SetInt("music_activate", _activateMusic);
        // The volume changes at once, e.g. 50 gives 0.5; at 0 the source is muted and Update then
        // pauses it.
        loopMusicManagerSoundComponent.volume= _activateMusic/100.0f;
        PlayerPrefs.Save();
        // Only a positive level turns the loop flag on; zero leaves the flag as it was.
        if (_activateMusic > 0)
            playLoop();
    }

    public virtual int getActivateSound()
    {
        return PlayerPrefs.GetInt("sound_activate", 100);
    }

    public virtual void setActivateSound(int _activateSound)
    {
        PlayerPrefs.SetInt("sound_activate", _activateSound);
        PlayerPrefs.Save();
    }

    public virtual void playLoop()
    {
        playedLoop = true;
    }

    public virtual void pauseLoop()
    {
        playedLoop = false;
    }

    public virtual void playMusic(AudioClip _music)
    {
        bool alreadyPlayed = false;
        // A clip counts as already playing only while a source holding it is within its first 0.1
        // seconds, so requests arriving together start one copy, while later requests overlap.
        foreach (AudioSource audioSourceComponent in musicManagerSoundComponent)
            if (audioSourceComponent.clip == _music && audioSourceComponent.time <= 0.1f)
                alreadyPlayed = true;
        if (!alreadyPlayed)
        {
            AudioSource currentSoundComponent = (AudioSource)musicManagerObject.AddComponent(typeof(AudioSource));
            currentSoundComponent.clip = _music;
            currentSoundComponent.Play();
            // One-shot volume follows the sound level, not the music level.
            currentSoundComponent.volume= getActivateSound()/100.0f;
            musicManagerSoundComponent.Add(currentSoundComponent);
        }
    }

    public virtual void Awake()
    {
        // Awake runs during AddComponent, before the loop source exists; Update assigns this clip
        // each time it restarts the loop.
        loopMusic = Resources.Load("Sounds/Music_Loop_Wisps_Of_Whorls") as AudioClip;
        playedLoop = false;
    }

    public virtual void Update()
    {
        // The loop source restarts whenever it has stopped while the flag is on and music is above
        // zero; otherwise a playing loop is paused.
        if (playedLoop && getActivateMusic() > 0)
        {
            if (!loopMusicManagerSoundComponent.isPlaying)
            {
                loopMusicManagerSoundComponent.clip = loopMusic;
                loopMusicManagerSoundComponent.Play();
                loopMusicManagerSoundComponent.volume= getActivateMusic()/100.0f;
            }
        }
        else
            if (loopMusicManagerSoundComponent.isPlaying)
                loopMusicManagerSoundComponent.Pause();
        // Removal is deferred because the ArrayList cannot change while it is being enumerated.
        ArrayList componentsToRemove = new ArrayList();
        // With sound above zero only finished sources are destroyed; at zero every one-shot source
        // is paused and destroyed.
        if (getActivateSound()>0)
            foreach (AudioSource currentSoundComponent in musicManagerSoundComponent)
            {
                if (!currentSoundComponent.isPlaying)
                {
                    Destroy(currentSoundComponent);
                    componentsToRemove.Add(currentSoundComponent);
                }
            }
        else
            foreach (AudioSource currentSoundComponent in musicManagerSoundComponent)
            {
                currentSoundComponent.Pause();
                Destroy(currentSoundComponent);
                componentsToRemove.Add(currentSoundComponent);
            }
        foreach (AudioSource currentSoundComponent in componentsToRemove)
            musicManagerSoundComponent.Remove(currentSoundComponent);
    }
}
