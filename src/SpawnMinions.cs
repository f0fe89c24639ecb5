/*
 * While Level.Playing is true, spawns a Minion clone named "Spider" at this object's position
 * every 2 seconds.
 */
using UnityEngine;

public class SpawnMinions : MonoBehaviour {

	public GameObject Minion;
	private float spawnSpeed = 2f;
	private float lastSpawn;

	void Update () {
		
		if(!Level.Playing)
			return;
		
		if (Time.time > lastSpawn + spawnSpeed) 
		{
			Spawn();
		}
	}

	void Spawn(){
		GameObject toSpawn = Instantiate(Minion, transform.position, Quaternion.identity) as GameObject;
		toSpawn.name = "Spider";
		lastSpawn = Time.time;
	}
}
