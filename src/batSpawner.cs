/*
 * While playing, spawns a Bat at this transform, first after 4 seconds, then after a random 8–59
 * seconds each time.
 */
using UnityEngine;

public class batSpawner : MonoBehaviour {
	public GameObject Bat;
	float lastSpawn = 0;
	float spawnSpeed = 4f;
	
	void Update() {
		if(!Level.Playing)
			return;
		if(Time.time > lastSpawn + spawnSpeed) {
			Spawn();
		}
	}
	
	void Spawn() {
		GameObject go = Instantiate(Bat, transform.position, transform.rotation) as GameObject;
		// Copying the prefab name drops the "(Clone)" suffix that Unity adds to instantiated
		// objects.
		go.name = Bat.name;
		lastSpawn = Time.time;
		spawnSpeed = Random.Range(8, 60);
	}
}
