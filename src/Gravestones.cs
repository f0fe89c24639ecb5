/*
 * Raises a gravestone from below ground toward height 1. Once it is up, and while both
 * Level.Playing and the random event are active, it spawns a copy of the Zombie prefab at its own
 * position every 4 to 7 seconds.
 */
using UnityEngine;

public class Gravestones : MonoBehaviour {
	private RandomEventController REC;
	private float speed = 0.5f;
	private float spawnSpeed = 4;
	private float lastSpawn;
	public GameObject Zombie;
	
	void Update()
	{
		// The controller is looked up by the "REC" tag on the first frame it is missing, so an
		// object with that tag must exist.
		if (!REC)
				REC = GameObject.FindGameObjectWithTag("REC").GetComponent<RandomEventController>();

		// Lerp moves only part of the remaining gap each frame, so y approaches 1 only gradually;
		// the 0.985 threshold ends the rise.
		if (transform.position.y <= 0.985f) {
			transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, 1f, speed * Time.deltaTime), 0); 
		}
		else {

			if(!Level.Playing)
				return;

			if (Time.time > lastSpawn + spawnSpeed
				&& REC.playing == true ) 
			{
				Spawn();
			}
		}
	}

	void Spawn(){
		GameObject toSpawn = Instantiate(Zombie, transform.position, Quaternion.identity) as GameObject;
		toSpawn.name = Zombie.name;
		lastSpawn = Time.time;

		spawnSpeed = Random.Range(4,8);
	}
}
