/*
 * Holds clips for collection, research, capture, win and loss, experience, and system events.
 * Start caches the AudioSource through the base class and then exposes the instance through the
 * static container.
 */
using UnityEngine;

public class AudioListSystem : AbstractAudioList 
{
    public AudioClip creditCollect;
    public AudioClip resource1Collect;
    public AudioClip resource2Collect;
    public AudioClip systemResearch;
    public AudioClip planetCaptured;

    public AudioClip win;
    public AudioClip winWormHole;
    public AudioClip loose;

    public AudioClip addXP;
    public AudioClip levelUP;

    public AudioClip resourceFromMapArrived;
    public AudioClip gatherDebris;
    public AudioClip wormholeCaptured;
    public AudioClip loyaltyBonus;
    public AudioClip teleport;

    public AudioClip activateShield;
    public AudioClip warp;

    public static AudioListSystem container;

    protected override void Start() {
        base.Start();
        container = this;
    }
}
