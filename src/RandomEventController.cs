/*
 * StartEvent sets playing and spawns the set chosen by controller: Zombies place three random
 * gravestones, Skeletons three coffins, and Spiders a spider queen, while Ghosts spawn nothing
 * here. EndEvent destroys every object tagged Event and clears playing, which Gravestones and
 * Spawner read to switch between event spawning and normal spawning.
 */
using UnityEngine;

public class RandomEventController : MonoBehaviour {

	public enum random { Ghosts, Skeletons, Zombies, Spiders }
	public random controller = random.Zombies;
	
	public bool playing;
	
	public GameObject[] Gravestone;
	public GameObject Coffin;
	public GameObject Spiderqueen;

	public void StartEvent(){

		playing = true;
		Spawn ();
	}

	public void EndEvent(){
	

		GameObject[] destroy = GameObject.FindGameObjectsWithTag("Event");
		foreach (GameObject g in destroy) {

			Destroy(g);
		}
		playing = false;
	}

	void Spawn()
	{
		if(controller == random.Zombies)
			Gravestones();
		else if (controller == random.Skeletons)
			Coffins();
		else if (controller == random.Spiders)
			Spiderweb ();

	}

	void Gravestones()
	{		
		
		Vector3[] positions = {new Vector3(-5, 1, 7), new Vector3(2, -3, 0)};
		
		int side = Random.Range(0, positions.Length);
		
		for (int i=0; i < 3; i++) {			
			
			int random = Random.Range(0, Gravestone.Length);
			
			Vector3 pos = Vector3.zero;
			// The chosen vector's x, y and z are used as three x positions at height -1; for side
			// 0, the objects land at x -5, 1 and 7.
			if(i == 0)
				pos = new Vector3(positions[side].x, -1, 0);
			else if(i == 1)
				pos = new Vector3(positions[side].y, -1, 0);
			if(i == 2)
				pos = new Vector3(positions[side].z, -1, 0);
			
			Instantiate(Gravestone[random], pos, Quaternion.identity);
			
		}
	}

	void Coffins()
	{		
		
		Vector3[] positions = {new Vector3(-5, 1, 7), new Vector3(2, -3, 0)};
		
		int side = Random.Range(0, positions.Length);
		
		for (int i=0; i < 3; i++) {			
						
			Vector3 pos = Vector3.zero;
			if(i == 0)
				pos = new Vector3(positions[side].x, -1, 0);
			else if(i == 1)
				pos = new Vector3(positions[side].y, -1, 0);
			if(i == 2)
				pos = new Vector3(positions[side].z, -1, 0);
			
			Instantiate(Coffin, pos, Quaternion.identity);
		}
	}

	void Spiderweb()
	{		
		Vector3 pos = new Vector3(9, 10, 0);
		GameObject spider = Instantiate(Spiderqueen, pos, Quaternion.identity) as GameObject;
		spider.name = Spiderqueen.name;
		

	}
}
