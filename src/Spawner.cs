/*
 * While Level.Playing is true and the random event is not playing, spawns a randomly chosen prefab
 * from Zombie every 4 seconds and names each clone after its prefab.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

	public RandomEventController REC;
	public GameObject[] Zombie;
	
	private float spawnSpeed = 4;
	
	private float lastSpawn;
	
	void Update () {
		
		if(!Level.Playing)
			return;
		
		if (Time.time > lastSpawn + spawnSpeed
		   && REC.playing == false) 
		{
			Spawn();
		}
	}
	
	void Spawn(){
		
		int random = Random.Range(0, Zombie.Length);
		
		GameObject toSpawn = Instantiate(Zombie[random], transform.position, Quaternion.identity) as GameObject;
		toSpawn.name = Zombie[random].name;
		lastSpawn = Time.time;
		
	}
}
