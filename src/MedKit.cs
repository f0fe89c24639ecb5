/*
 * A one-time health pickup: on first contact with a collider tagged Player, it adds a random 10 to
 * 34 health through Player.giveHealth. It then shows the amount as green floating text, fades out
 * and destroys itself.
 */
using UnityEngine;

public class MedKit : MonoBehaviour {
	
	public GameObject TextPrefab; 
	public Texture2D Opened;
	
	private Player player;
	private float Health;
	private bool Fade;
	private float Alpha = 1f;
	
	void Start () {
		Health = Random.Range(10,35);
	}
	
	void OnTriggerEnter(Collider hit)
	{	
		
		if(hit.tag == "Player"  && !Fade)
		{
			
			player = hit.GetComponent<Player>();

			giveHealth();
	
			
		}
	}
	
	void giveHealth()
	{
		player.giveHealth(Health);
		
		showHealth();
		Fade = true;
	}
	
	void Update()
	{
		
		if(Fade)
			FadeAway();
		
	}
	
	
	void FadeAway() 
	{
		// Lerping by deltaTime each frame shrinks alpha roughly exponentially, so it never reaches
		// zero; the 0.05 threshold below ends the fade.
		Alpha = Mathf.Lerp(Alpha, 0f, Time.deltaTime);
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, Alpha);
		
		if(Alpha <= 0.05)
			Destroy(gameObject);
		
	}
	
	
	void showHealth()
	{		
		Vector3 pos = new Vector3(transform.position.x, transform.position.y + transform.localScale.y/2, transform.position.z);
		GameObject tempHealth = Instantiate(TextPrefab, pos, Quaternion.identity) as GameObject;
		tempHealth.GetComponent<TextMesh>().text = Health.ToString();
		tempHealth.GetComponent<TextMesh>().color = Color.green;
	}
}
