using UnityEngine;

public class Crosshair : MonoBehaviour {
	public GameObject Aim;
	public float last;
	public float Alpha = 1f;
	
	void Update () {
		
		// Weapon sets last and a full Alpha on each aim; a second later the crosshair fades out.
		if(Time.time > last + 1)
		{
			Alpha = Mathf.Lerp(Alpha, 0f, Time.deltaTime);
			Aim.renderer.material.color = new Color(Aim.renderer.material.color.r, Aim.renderer.material.color.g, Aim.renderer.material.color.b, Alpha);
		}
	}
}
