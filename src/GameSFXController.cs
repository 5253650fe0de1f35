/*
 * Plays named sound clips through one AudioSource, reached through the static instance. Each
 * public method forwards its clip to PlaySFX. A looping call replaces the source's clip and
 * restarts it, so only one looping sound plays at a time, while a non-looping call leaves the clip
 * untouched.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects, one clip each; the bool says whether the clip loops.
/// </summary>
public class GameSFXController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so after a scene load it points at the newest controller.
    /// </summary>
    public static GameSFXController instance;

    /// <summary>
    /// Must be assigned before any Play call; Level.LayOut sets it right after AddComponent.
    /// </summary>
    public AudioSource sfxSource;

    public AudioClip playerHitSFX;
    public AudioClip playerDeadSFX;
    public AudioClip xmitChargedSFX;
    public AudioClip xmitDroneReachedDestinationSFX;
    public AudioClip xmitCompleteSFX;
    public AudioClip xmitLocationReachedSFX;
    public AudioClip xmitLocationSelectionSFX;

    void Awake()
    {
        instance = this;
    }

    public void PlayPlayerHitSFX(bool loop)
    {
        PlaySFX(playerHitSFX, loop);
    }

    public void PlayPlayerDeadSFX(bool loop)
    {
        PlaySFX(playerDeadSFX, loop);
    }

    public void PlayXmitChargedSFX(bool loop)
    {
        PlaySFX(xmitChargedSFX, loop);
    }

    public void PlayXmitDroneReachedDestination(bool loop)
    {
        PlaySFX(xmitDroneReachedDestinationSFX, loop);
    }

    public void PlayXmitCompleteSFX(bool loop)
    {
        PlaySFX(xmitCompleteSFX, loop);
    }

    public void PlayXmitLocationReachedSFX(bool loop)
    {
        PlaySFX(xmitLocationReachedSFX, loop);
    }

    public void PlayXmitLocationSelectionSFX(bool loop)
    {
        PlaySFX(xmitLocationSelectionSFX, loop);
    }

    private void PlaySFX(AudioClip clip, bool loop)
    {
        if(loop)
        {
            sfxSource.clip = clip;
            sfxSource.loop = true;
            sfxSource.Play();
        }
        else
        {
            // One-shots overlap, so two sounds in the same frame both play
            sfxSource.PlayOneShot(clip);
        }
    }
}
