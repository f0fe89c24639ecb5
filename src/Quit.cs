using UnityEngine;

public class Quit : MonoBehaviour {
	

	void OnGUI () {

		if(GUI.Button(new Rect(Screen.width-110,10,100,40), "Restart" ))
		{
			// Clears the static dead flag before loading, since it carries over from the last run.
			Level.dead = false;
			Application.LoadLevel("Level");
		}
	}
}
