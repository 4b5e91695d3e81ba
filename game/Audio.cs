/*
 * Creates one AudioSource per assigned clip on this object at Start and publishes them through
 * static fields, so other scripts can play sounds without a reference; each gets masterVolume with
 * a per-clip offset, and the music, mgun, lgun2, mag and shield sources loop. Static helpers stop
 * every AudioSource in the scene or mute the listener. FadeOut picks one source and enables
 * Update, which eases its volume toward zero each frame, then stops it and restores its original
 * volume. Start disables the component, so Update runs only during a fade.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Audio : MonoBehaviour
{
    public AudioClip clip_m_title;
    public AudioClip clip_m_game;
// temp
    public AudioClip clip_title_sharp;
// end temp
    public AudioClip clip_exp1;
    public AudioClip clip_exp2;
    public AudioClip clip_exp3;
    public AudioClip clip_gem;
    public AudioClip clip_gotCoin;
    public AudioClip clip_butpress;
    public AudioClip clip_fullPower;
    public AudioClip clip_mag;
    public AudioClip clip_shield;
    public AudioClip clip_takeDamage;
    public AudioClip clip_boostUp;
    public AudioClip clip_boostDown;
    public AudioClip clip_getAmmo;
    public AudioClip clip_vortex;
// weapons
    public AudioClip clip_sgun;
    public AudioClip clip_sgun2;
    public AudioClip clip_bgun; // beamgun
    public AudioClip clip_mgun; // machinegun
    public AudioClip clip_lgun; // blaster
    public AudioClip clip_lgun2; // seeker
    public AudioClip clip_noAmmo;
// mines
    public AudioClip clip_mineHit; // mine alarm
// turret
    public AudioClip clip_turret;
// audio sources
    [NonSerialized]
    public static AudioSource m_title;
    [NonSerialized]
    public static AudioSource m_game;
    [NonSerialized]
    public static AudioSource title_sharp;
    [NonSerialized]
    public static AudioSource exp1;
    [NonSerialized]
    public static AudioSource exp2;
    [NonSerialized]
    public static AudioSource exp3;
    [NonSerialized]
    public static AudioSource gem;
    [NonSerialized]
    public static AudioSource gotCoin;
    [NonSerialized]
    public static AudioSource butpress;
    [NonSerialized]
    public static AudioSource fullPower;
    [NonSerialized]
    public static AudioSource mag;
    [NonSerialized]
    public static AudioSource shield;
    [NonSerialized]
    public static AudioSource takeDamage;
    [NonSerialized]
    public static AudioSource boostUp;
    [NonSerialized]
    public static AudioSource boostDown;
    [NonSerialized]
    public static AudioSource getAmmo;
    [NonSerialized]
    public static AudioSource vortex;
// weapons
    [NonSerialized]
    public static AudioSource sgun;
    [NonSerialized]
    public static AudioSource sgun2;
    [NonSerialized]
    public static AudioSource bgun; // beamgun
    [NonSerialized]
    public static AudioSource mgun; // machinegun
    [NonSerialized]
    public static AudioSource lgun; // blaster
    [NonSerialized]
    public static AudioSource lgun2; // seeker
    [NonSerialized]
    public static AudioSource noAmmo;
// mines
    [NonSerialized]
    public static AudioSource mineHit; // mine alarm
// turret
    [NonSerialized]
    public static AudioSource turret;
    [NonSerialized]
    public static AudioSource turret2;
// fade vol
    [NonSerialized]
    public static AudioSource fadeAudio;
// privates
    AudioSource newAudio;
    /// <summary>
    /// Offsets add to or subtract from this base, e.g. exp1 gets .8 + .5 = 1.3 and sgun gets .8 -
    /// .15 = .65.
    /// </summary>
    float masterVolume = .8f;
    /// <summary>
    /// Volume of the fading source before its fade, put back by FadeComplete so the next play
    /// starts at the normal level.
    /// </summary>
    float origVol;
// other
    [NonSerialized]
    public static Audio audioScript;
    [NonSerialized]
    public static AudioSource[] allAudioSources;
    [NonSerialized]
    public static bool muted;
    GameObject GO;

    [NonSerialized]
    public static float fadeVolume = .075f;

    public virtual void Awake()
    {
        GO = gameObject;
    }

    public virtual void Start()
    {
        audioScript = (Audio)gameObject.GetComponent(typeof(Audio));
        // add audio clips
        m_title = AddAudio(clip_m_title, masterVolume);
        m_title.loop = true;
        m_game = AddAudio(clip_m_game, masterVolume);
        m_game.loop = true;
// temp
        title_sharp = AddAudio(clip_title_sharp, masterVolume);
// end temp
// weapons
        sgun = AddAudio(clip_sgun, masterVolume-.15f);
        sgun2 = AddAudio(clip_sgun2, masterVolume);
        bgun = AddAudio(clip_bgun, masterVolume);
        mgun = AddAudio(clip_mgun, masterVolume);
        mgun.loop = true;
        lgun = AddAudio(clip_lgun, masterVolume);
        lgun2 = AddAudio(clip_lgun2, masterVolume+.2f);
        lgun2.loop = true;
        noAmmo = AddAudio(clip_noAmmo, masterVolume);
// turret
        turret = AddAudio(clip_turret, 1);
        turret2 = AddAudio(clip_turret, masterVolume);
// mine hit
        mineHit = AddAudio(clip_mineHit, masterVolume);
// other
        exp1 = AddAudio(clip_exp1, masterVolume+.5f);
        exp2 = AddAudio(clip_exp2, masterVolume+.5f);
        exp3 = AddAudio(clip_exp3, masterVolume+.5f);
        gem = AddAudio(clip_gem, masterVolume);
        gotCoin = AddAudio(clip_gotCoin, masterVolume);
        butpress = AddAudio(clip_butpress, masterVolume);
        fullPower = AddAudio(clip_fullPower, masterVolume);
        mag = AddAudio(clip_mag, masterVolume-.2f);
        mag.loop = true;
        shield = AddAudio(clip_shield, masterVolume);
        shield.loop = true;
        takeDamage = AddAudio(clip_takeDamage, masterVolume);
        boostUp = AddAudio(clip_boostUp, masterVolume);
        boostDown = AddAudio(clip_boostDown, masterVolume);
        getAmmo = AddAudio(clip_getAmmo, masterVolume);
        vortex = AddAudio(clip_vortex, masterVolume);
        // Keeps Fading from running until FadeOut re-enables the component.
        enabled = false;
    }

    // stop all sounds
    public static void StopAllSounds()
    {
        // Finds sources across the whole scene, not just the ones this script created.
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource source in allAudioSources)
            source.Stop();
    }

    // mute all game sounds
    public static void Mute()
    {
        muted = true;
        // AudioListener.volume is global, so everything goes silent while sources keep playing;
        // Unmute sets it back to 1, not to an earlier value.
        AudioListener.volume = 0;
    }

    // unmute game sounds
    public static void Unmute()
    {
        muted = false;
        AudioListener.volume = 1;
    }

    // create new audio source
    public virtual AudioSource AddAudio(AudioClip clip, float vol)
    {
        // newAudio is a reused field; the value returned is what callers keep.
        newAudio = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        newAudio.clip = clip;
        // Sources stay silent until a caller plays them.
        newAudio.playOnAwake = false;
        newAudio.volume = vol;
        return newAudio;
    }

    public virtual void FadeOut(AudioSource _as)
    {
        fadeAudio = _as;
        // Only one source fades at a time: a new call replaces fadeAudio and origVol and starts
        // from the new source's volume.
        origVol = fadeAudio.volume;
        fadeVolume = origVol;
        enabled = true;
    }

    public virtual void Fading()
    {
        // With t = deltaTime*10, at 60 fps volume shrinks about 17% per frame; from .8 it drops
        // below .01 after roughly 24 frames, about 0.4 seconds.
        fadeVolume = Mathf.Lerp(fadeVolume, 0, Time.deltaTime*10);
        fadeAudio.volume = fadeVolume;
        
        // Lerp toward 0 never reaches 0 exactly, so a threshold ends the fade.
        if (fadeVolume <= .01f)
        {
            FadeComplete();
            enabled = false;
        }
            
    }
    
    public virtual void Update()
    {
        Fading();
    }

    /// <summary>
    /// Sets the volume directly without touching origVol or the fade state; Update does not call
    /// this overload.
    /// </summary>
    public virtual void Fading(float _volume)
    {
        fadeAudio.volume = _volume;
    }

    public virtual void FadeComplete()
    {
        // Volume is restored before stopping, so the next Play is not silent.
        fadeAudio.volume = origVol;
        fadeAudio.Stop();
    }

    public virtual void Main()
    {
    }
}
