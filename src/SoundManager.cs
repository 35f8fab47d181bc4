/*
 * Plays clips through one shared AudioSource, optionally chaining a second clip to start when the
 * first ends; a coroutine carries the delay, and any new Play call cancels a pending second clip.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    private AudioSource source;

    float delay = 0;
    AudioClip delayedClip;

    public static SoundManager instance { get; private set; }

    void Awake()
    {
        // The static instance is set to whichever SoundManager woke last.
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public void Play(AudioClip clip)
    {
        source.clip = clip;
        source.Play();

        StopAllCoroutines();
        delay = 0;
        delayedClip = null;
    }

    public void Play(AudioClip clip1, AudioClip clip2)
    {
        StopAllCoroutines();
        source.clip = clip1;
        source.Play();

        // The delay equals the first clip's length, so the second clip starts as the first
        // finishes.
        delay = clip1.length;
        delayedClip = clip2;
        StartCoroutine("PlayDelayed");
    }

    IEnumerator PlayDelayed()
    {
        yield return new WaitForSeconds(delay);
        Play(delayedClip);
    }
}
