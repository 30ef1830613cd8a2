using System;
using UnityEngine;

/// <summary>
/// Plays clips through pooled AudioPoint objects at world positions, either once or looping, with a
/// fixed pitch or one picked at random. The random-pitch helpers use the shared 0.9 to 1 range.
/// Each call returns the AudioPoint used, or null when the pool has none to give.
/// </summary>
public static class Audio {
    /// <summary>
    /// Shared bounds for the random-pitch helpers; changing them affects every caller.
    /// </summary>
    public static float minPitch = 0.9f;
    public static float maxPitch = 1;

    public static AudioPoint PlayOneShot(Vector3 atPosition, AudioClip clip, float pitch = 1)
    {
        AudioPoint audioSource = Pool.Component<AudioPoint>(PoolKey.AudioSource);
        if (null == audioSource) { return null; }
        audioSource.PlayOneShot(atPosition, clip, pitch);
        return audioSource;
    }
    public static AudioPoint PlayOneShot(Vector3 atPosition, AudioClip clip, float minPitch, float maxPitch)
    {
        // The float Random.Range includes both ends, so the pitch can land exactly on either
        // bound.
        return PlayOneShot(atPosition, clip, UnityEngine.Random.Range(minPitch, maxPitch));
    }
    public static AudioPoint PlayOneShot_RandomPitch(Vector3 atPosition, AudioClip clip)
    {
        return PlayOneShot(atPosition, clip, minPitch, maxPitch);
    }
    

    /// <summary>
    /// Looping playback: the caller must keep the returned AudioPoint and call Stop, or the source
    /// never frees itself.
    /// </summary>
    public static AudioPoint Play(Vector3 atPosition, AudioClip clip, float pitch = 1)
    {
        AudioPoint audioSource = Pool.Component<AudioPoint>(PoolKey.AudioSource);
        if (null == audioSource) { return null; }
        audioSource.Play(atPosition, clip, pitch);
        return audioSource;
    }
    public static AudioPoint Play(Vector3 atPosition, AudioClip clip, float minPitch, float maxPitch)
    {
        return Play(atPosition, clip, UnityEngine.Random.Range(minPitch, maxPitch));
    }
    public static AudioPoint Play_RandomPitch(Vector3 atPosition, AudioClip clip)
    {
        return Play(atPosition, clip, minPitch, maxPitch);
    }
}
