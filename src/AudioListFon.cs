/*
 * Holds ambient and battle background clips. Awake mutes the source when EffectManager.soundBG is
 * off, before Start publishes the container.
 */
using UnityEngine;

public class AudioListFon : AbstractAudioList {
    public AudioClip ambient;
    public AudioClip battle;
    public static AudioListFon container;

    private void Awake() {
        GetComponent<AudioSource>().mute = !EffectManager.soundBG;
    }

    protected override void Start() {
        base.Start();
        container = this;
    }
}
