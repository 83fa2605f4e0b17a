/*
 * Base for components that wrap the AudioSource on their own object. Start caches that source, the
 * Play overloads fire one-shot effects only while EffectManager.soundEffects is on, PlayFon loops
 * a background clip whatever that flag is, and StopAll and Mute act on the same cached source.
 * Subclasses must call base.Start, or player stays null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class AbstractAudioList : MonoBehaviour {
    protected AudioSource player;

    protected virtual void Start() {
       player = GetComponent<AudioSource>();
    }

    public void Play(AudioClip curClip) {
        if (EffectManager.soundEffects) {
            if (curClip != null) {
                player.PlayOneShot(curClip);
            }
            else {
                Debug.LogError("Empty audio");
            }
        }
    }

    public void PlayFon(AudioClip curClip) {
        if (curClip != null) {
            // Stopping first ends the current loop before its clip is replaced.
            player.Stop();
            player.clip = curClip;
            player.loop = true;
            player.Play();
        }
        else {
            Debug.LogError("Empty audio");
        }
    }

    public void Play(List<AudioClip> curClipList) {

        if (EffectManager.soundEffects) {
            if (curClipList.Count > 0) {
                // The int overload of Random.Range excludes its upper bound, so with 3 clips num
                // is 0, 1 or 2.
                int num = Random.Range(0, curClipList.Count);
                player.PlayOneShot(curClipList[num]);
            }
            else {
                Debug.LogError("Empty List of Sound");
            }


        }
    }

    public void StopAll() {
        player.Stop();
    }

    public void Mute(bool flag) {
        player.mute = flag;
    }
}
