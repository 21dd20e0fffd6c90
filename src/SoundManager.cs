/*
 * Plays the game's sound effects through two audio sources. Button clicks use their own source.
 * Every other effect shares one source, and each call swaps its clip and restarts it, which cuts
 * off whatever was playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public static SoundManager instance;
    public AudioSource soundManagerAudioSource;
    public AudioSource generalButtonAudioSource;
    public AudioClip generalButtonClip;
    public AudioClip typewriter, humanHit, humanDeath, pickup, success, fail;

    void Start () {
        // Assigned in Start rather than Awake, so code that runs earlier sees null and must check,
        // as GamePlayUI does.
        instance = this;
    }
   
    // Update is called once per frame
    void Update () {
		
	}
    public void playGenralButtonSound()
    {
        generalButtonAudioSource.clip = generalButtonClip;
        generalButtonAudioSource.Play();
    }
    public void playHumanHitButtonSound()
    {
        // The volume is set on every call because playTypeWriter lowers the shared source to 0.5,
        // which would otherwise carry over to the next effect.
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = humanHit;
        soundManagerAudioSource.Play();
    }
    public void playHumenDeath()
    {
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = humanDeath;
        soundManagerAudioSource.Play();
    }
    public void playPickup()
    {
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = pickup;
        soundManagerAudioSource.Play();
    }
    public void playTypeWriter()
    {
        soundManagerAudioSource.volume = .5f;
        soundManagerAudioSource.clip = typewriter;
        soundManagerAudioSource.Play();
    }
    public void playLevelSuccess()
    {
        soundManagerAudioSource.volume = 1f;
        soundManagerAudioSource.clip = success;
        soundManagerAudioSource.Play();
    }
    public void playLevelFail()
    {
        soundManagerAudioSource.volume =1f;
        soundManagerAudioSource.clip = fail;
        soundManagerAudioSource.Play();
    }
}
