/*
 * Holds camera flight and cut-scene clips and exposes the instance through the static container
 * once base.Start has run.
 */
using UnityEngine;

public class AudioListCamera : AbstractAudioList {

    public AudioClip flyToOverview;
    public AudioClip flight;
    public AudioClip visitPlayer;

    public AudioClip flyCutSceneLong;
    public AudioClip flyCutSceneShort;

    public static AudioListCamera container; 

    protected override void Start() {
        base.Start();

        container = this;
    }
}
