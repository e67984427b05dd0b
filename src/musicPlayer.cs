using System;
using UnityEngine;

[Serializable]
public class musicPlayer : MonoBehaviour
{
    [NonSerialized]
    public static bool playNextTrack;
    public AudioClip[] musicTracks;
    private int curTrack;
    private AudioSource thisAudioSource;

    public virtual void Awake()
    {
        this.thisAudioSource = this.GetComponent<AudioSource>();
    }

    public virtual void Update()
    {
        // While mainScript allows it, each track that ends is followed by the next one, and the
        // first comes again after the last.
        if (musicPlayer.playNextTrack && !this.thisAudioSource.isPlaying)
        {
            this.thisAudioSource.clip = this.musicTracks[this.curTrack];
            this.thisAudioSource.Play();
            this.curTrack++;
            if (this.curTrack >= this.musicTracks.Length)
            {
                this.curTrack = 0;
            }
        }
    }
}
