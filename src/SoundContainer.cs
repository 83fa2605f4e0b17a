/*
 * Keeps its object, along with the clip array, alive across scene loads.
 */
using UnityEngine;

public class SoundContainer : MonoBehaviour {

    public AudioClip[] sound;

    void Awake(){
        DontDestroyOnLoad(gameObject);

    }
}
