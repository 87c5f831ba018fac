/*
 * Destroys its own game object once the attached AudioSource clip has had time to play, using a
 * coroutine started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioSourcDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(destroyAfterTime(GetComponent<AudioSource>().clip.length));
	}
	
    IEnumerator destroyAfterTime(float timeToDestroy){
        yield return new WaitForSeconds(timeToDestroy);
        Destroy(gameObject);
    }
}
