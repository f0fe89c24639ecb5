/*
 * Holds static game-state flags that other scripts read and set. In OnGUI, a click before play
 * starts the game and removes the start object. After death, it shows the game-over object once
 * and loads the Menu scene on the next click.
 */
using UnityEngine;

public class Level : MonoBehaviour {
	public static bool PracticeMode;

	public static int level;

	public static bool Playing;
	public static bool dead;

	public GameObject GameOverObj;
	public GameObject StartObj;
	private bool goObjspawned;
	
	void OnGUI () {
	
		if (!Playing && !dead)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Playing = true;
				Destroy(StartObj);
			}
		}
		else if (dead && !Playing) {

			if(goObjspawned == false)
			{
				GameOverObj.SetActive(true);
				goObjspawned = true;
			}

			if(Input.GetMouseButtonDown(0))
			{
				Restart();
			}

		}
	
	}
	void Restart()
	{
		Application.LoadLevel("Menu");
	}
}
