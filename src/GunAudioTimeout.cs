/*
 * Destroys its game object once its audio source is no longer playing.
 */
using UnityEngine;

public class GunAudioTimeout : MonoBehaviour {
	
	void Update () {
	
		if(!audio.isPlaying)
			Destroy(gameObject);

	}
}
