/*
 * Drives the menu camera. A click raycasts into the scene, and the name of the collider it hits
 * either sets a target x (30, -30 or 0), loads the Practice scene after resetting the static Level
 * flags, or opens a web page. Each frame, the camera then eases toward the target x.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	private float targetX;
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			ray();
		}
		if(transform.position.x != targetX)
		{
			CameraMoveTo();
		}
	}
	
	void ray()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 100))
		{			
			Select(hit.collider.name);
		}
	}
	
	void Select(string menu)
	{
		if(menu == "Play")
		{
			targetX = 30;
		}
		
		if(menu == "Conga") // practice
		{
			Level.Playing = false;
			Level.dead = false;
			Level.PracticeMode = true;
			Application.LoadLevel("Practice");
		}
		
		if(menu == "Credits")
		{
			targetX = -30;
		}
		
		if(menu == "Back")
		{
			targetX = 0;
		}
		
		if(menu == "Buy Book")
		{
		}
		if(menu == "Portfolio")
		{
			Application.OpenURL("http://www.portfolio.example");
		}
		if(menu == "Back")
		{
			targetX = 0;
		}
	}
	
	void CameraMoveTo()
	{
		
		// Each frame closes a share of the gap (1.5 × deltaTime); within 0.05 the x snaps exactly
		// to the target, so the != check in Update stops calling this method.
		if(Mathf.Abs(transform.position.x - targetX) > 0.05f){	
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, targetX, 1.5f * Time.deltaTime), transform.position.y, transform.position.z);
		}
		else
			transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
	}
}
