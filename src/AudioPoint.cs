/*
 * Pooled positional sound emitter: each play detaches it into world space at a given point. It
 * follows the global SFX volume while active. It returns itself to its pool parent, inactive, once
 * the AudioSource stops playing.
 */
using UnityEngine;

public class AudioPoint : MonoBehaviour {
	Transform parent;
    AudioSource audioSource;

    public Vector3 position { get { return transform.position; } set { transform.position = value; } }

	void Awake () {
        // The pool parent is remembered here so Update can reattach the object after playback.
        parent = transform.parent;
        audioSource = GetComponent<AudioSource>();
	}

	void OnEnable () {
        // Volume is applied on enable and then kept in sync through the event while active.
        audioSource.volume = Game.SFXVolume;
        Game.onSFXVolumeChange += VolumeChange;
	}

	void OnDisable () {
        Game.onSFXVolumeChange -= VolumeChange;
	}

	void Update () {
        // An idle source hands itself back, so one-shots return once the clip ends and looping
        // clips only after Stop.
        if (audioSource.isPlaying) { return; }
        gameObject.SetActive(false);
        transform.parent = parent;
	}

    void VolumeChange(float value)
    {
        audioSource.volume = value;
    }

    public void PlayOneShot(Vector3 atPosition, AudioClip clip, float pitch = 1.0f)
    {
        audioSource.pitch = pitch;
        audioSource.loop = false;

        //order matters(!)
        gameObject.SetActive(true);
        transform.parent = null;
        position = atPosition;
        audioSource.PlayOneShot(clip);
    }

    public void Play(Vector3 atPosition, AudioClip clip, float pitch = 1.0f)
    {
        audioSource.pitch = pitch;
        
        //order matters(!)
        gameObject.SetActive(true);
        transform.parent = null;
        position = atPosition;
        audioSource.clip = clip;
        audioSource.Play();
        // The loop is set after Play and stays on, so isPlaying keeps the object alive until Stop.
        audioSource.loop = true;
    }

    public void Stop()
    {
        audioSource.Stop();
    }
}
