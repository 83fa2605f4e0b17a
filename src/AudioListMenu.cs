/*
 * Holds a list of menu-opening clips and publishes the instance through the static container after
 * base.Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioListMenu : AbstractAudioList {

    public List<AudioClip> open;

    public static AudioListMenu container; 

    protected override void Start() {
        base.Start();
        container = this;
    }
}
