using UnityEngine;

public class Quit : MonoBehaviour {
	

	void OnGUI () {

		if(GUI.Button(new Rect(Screen.width-110,10,100,40), "Restart" ))
		{
			Application.LoadLevel("Level");
		}
	}
}
