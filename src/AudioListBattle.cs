/*
 * Holds the battle sound clips and builds a list of AudioSources that the play methods address by
 * position. InitSources lays the list out as three shared sources (0 explosions, 1 unit
 * explosions, 2 spells), then one source per cannon shot clip, one per ship shot clip, and finally
 * a single cap-shot source. Each play method checks EffectManager.soundEffects and picks a source
 * index from that layout. The coroutine variants then wait and play a random explosion on source
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The container for sounds each ParticleSystem on battle scene <br/>
/// equipped with audioSource.
/// </summary>
public class AudioListBattle : MonoBehaviour {

    /// <summary>
    /// Filled only by InitSources, so every index used below depends on the counts of cannonShots
    /// and shipShots at Start.
    /// </summary>
    public List<AudioSource> myAudioSources = new List<AudioSource>();

    public List<AudioClip> explosions;
    public List<AudioClip> shipExplosions;
    public List<AudioClip> cannonExplosions;
    public List<AudioClip> spellExplosions;

    public List<AudioClip> shipShots;
    public List<AudioClip> cannonShots;
    public List<AudioClip> spellShots;
    public List<AudioClip> capShots;
    
    public static AudioListBattle container;

    private void Start() {
        container = this;

        InitSources();
    }

    /// <summary>
    /// init source audio objects
    /// </summary>
    private void InitSources() {
        //some 3 shared sources for spellCast, UnitExplosion, ShipExplosions
        GameObject AS_Exp_1 = new GameObject("Explosion Audio Source");
        GameObject AS_Exp_2 = new GameObject("Unit Explosion Audio Source");
        GameObject AS_Spell = new GameObject("Spell Audio Source");

        myAudioSources.Add(AS_Exp_1.AddComponent<AudioSource>());
        myAudioSources.Add(AS_Exp_2.AddComponent<AudioSource>());
        myAudioSources.Add(AS_Spell.AddComponent<AudioSource>()); 

        //individual sound source for CannonShot
        for (int i = 0; i < cannonShots.Count; i++) {
            GameObject go = new GameObject("Cannon Audio Source " + i);
            myAudioSources.Add(go.AddComponent<AudioSource>());
        }

        //individual sound source for Ship Shot
        for (int i = 0; i < shipShots.Count; i++) {
            GameObject go = new GameObject("Ship Audio Source " + i);
            myAudioSources.Add(go.AddComponent<AudioSource>()); 
        }

        //capShots sound source must be at the end of the list  
        GameObject cap_AS = new GameObject("Cap AudioSource");
        // The cap source lands at index 3 + cannonShots.Count + shipShots.Count, which is 15 when
        // there are six of each.
        myAudioSources.Add(cap_AS.AddComponent<AudioSource>());
        
    }

    public void PlayShot(AudioClip curClip, bool isCannon) {
        if(EffectManager.soundEffects) {
            //find number of curClip in list of shot audio clips
            int num = -1; 

            if (isCannon) {
                num = cannonShots.FindIndex(itemList => itemList.Equals(curClip));
                // Offset 3 skips the shared sources. A clip missing from cannonShots gives -1 + 3
                // = 2, so it plays on the spell source.
                num += 3;
            }
            else {
                num = shipShots.FindIndex(itemList => itemList.Equals(curClip));
                // Offset 9 is 3 shared plus 6 cannon sources, which matches the layout only when
                // cannonShots holds six clips.
                num += 9; 
            }

            if (num >= 0 && curClip != null) {
                myAudioSources[num].clip = curClip;
                myAudioSources[num].Play();
            }
        }
    }


    /// <summary>
    /// play the unit explosion AudioSource
    /// </summary>
    /// <param name="curClip"></param>
    /// <param name="isCannon"></param>
    public void PlayUnitExplosion(AudioClip curClip, bool isCannon) {
        if(EffectManager.soundEffects) {
            // This always uses the shared unit-explosion source, so a new call cuts off the
            // previous clip. Only a null clip is skipped.
            int num = 1;
            if (num >= 0 && curClip != null) {
                myAudioSources[num].clip = curClip;
                myAudioSources[num].Play();
            }
        }
    }


    public void PlayShotExp(AudioClip curClip, float time, bool isCannon) {
        if(EffectManager.soundEffects) {
            StartCoroutine(PlayShotExpCor(curClip, time, isCannon));
        }
    }

    private IEnumerator PlayShotExpCor(AudioClip curClip, float time, bool isCannon) {
        int numberAudioSource = -1;

        if (isCannon) {
            numberAudioSource = cannonShots.FindIndex(itemList => itemList.Equals(curClip));
            // Example: cannon clip index 2 plays on source 5.
            numberAudioSource += 3; //dealt with shift after 3-shared sources
        }
        else {
            numberAudioSource = shipShots.FindIndex(itemList => itemList.Equals(curClip));
            numberAudioSource += 9; //dealt with shift after appended 6-CannonSOurces
        }

        if(numberAudioSource >= 0) {
            myAudioSources[numberAudioSource].clip = curClip;
            myAudioSources[numberAudioSource].Play();

            // The explosion follows after the given delay, for instance the rocket's flight time.
            yield return new WaitForSeconds(time);

            int clipNum = Random.Range(0, explosions.Count);
            if(explosions.Count > 0) {
                myAudioSources[0].clip = explosions[clipNum];
                myAudioSources[0].Play();
            }
        }
    }

    //Sound of CapShot's Explosion
    public void PlayCapShotExp(AudioClip curClip, float time) {
        if(EffectManager.soundEffects) {
            StartCoroutine(PlayCapShotExpCor(curClip, time));
        }
    }

    private IEnumerator PlayCapShotExpCor(AudioClip curClip, float time) {
        if(curClip != null) {
            // Index 15 is the cap source only with six cannon and six ship clips.
            myAudioSources[15].clip = curClip;
            myAudioSources[15].Play();
        }
        else {
            // A null clip is still followed by the delayed explosion below.
            Debug.LogError("empty audio"); 
        }


        yield return new WaitForSeconds(time);

        int clipNum = Random.Range(0, explosions.Count);
        if(explosions.Count > 0) {
            myAudioSources[0].clip = explosions[clipNum];
            myAudioSources[0].Play();
        }

    }


    public void PlaySpell(int spellNumber, float time) {
        if(EffectManager.soundEffects) {
            StartCoroutine(PlaySpellExpCor(spellNumber, time));
        }
    }

    private IEnumerator PlaySpellExpCor(int spellNumber, float time) {
        int numberAudioSource = 2; //devt with only one source for spells

        // spellNumber is checked against spellShots only, so spellExplosions needs at least as
        // many entries.
        if(spellNumber < spellShots.Count) {
            if (spellShots[spellNumber] != null) {
                // PlayOneShot lets the cast and explosion sounds overlap on the single spell
                // source, unlike the clip swap used for shots.
                myAudioSources[numberAudioSource].PlayOneShot(spellShots[spellNumber]);
            }
            else {
                Debug.LogError("Empty audio");
            }

            yield return new WaitForSeconds(time);

            if (spellExplosions[spellNumber] != null) {
                myAudioSources[numberAudioSource].PlayOneShot(spellExplosions[spellNumber]);
            }
            else {
                Debug.LogError("Empty audio");
            }

        }
    }

}
