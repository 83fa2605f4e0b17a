/*
 * Holds button sound clips and, after base.Start caches the AudioSource, publishes itself through
 * the static container.
 */
using UnityEngine;

public class AudioListButton : AbstractAudioList {

    public AudioClip standard;
    public AudioClip upgrade;
    public AudioClip finish;
    public AudioClip cancel;
    public AudioClip building;

    public static AudioListButton container;

    protected override void Start() {
        base.Start();

        
        container = this;
    }
}
