/*
 * A one-time pickup: when a collider tagged Player enters the trigger, it switches to the opened
 * texture, loads a random weapon index into the player's gun and floats that weapon's lowercased
 * name above itself. It then fades out and destroys itself, and the Fade flag blocks any second
 * pickup.
 */
using UnityEngine;

public class LootBox : MonoBehaviour {
	
	public GameObject TextPrefab; 
	public Texture2D Opened;
	
	private int Loot;
	private GameObject Gun;
	private bool Fade;
	private float Alpha = 1f;
	
	void Start () 
	{

		// Integer Random.Range excludes its maximum, so Loot is 1 to 5; because showLoot indexes
		// gunList with it, gunList needs at least six entries.
		Loot = Random.Range(1,6);
	}
	
	void OnTriggerEnter(Collider hit)
	{	
		
		if(hit.tag == "Player" && !Fade)
		{
			
			Gun = hit.GetComponent<Player>().gun;
			
			giveLoot();			
			
		}
	}
	
	void giveLoot()
	{
		renderer.material.mainTexture = Opened;
		
		Gun.GetComponent<Weapon>().loadGun(Loot);
		
		showLoot();
		Fade = true;
	}
	
	void Update()
	{
		
		if(Fade)
			FadeAway();
		
	}
	
	
	void FadeAway() 
	{
		Alpha = Mathf.Lerp(Alpha, 0f, Time.deltaTime);
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, Alpha);
		
		if(Alpha <= 0.05)
			Destroy(gameObject);
		
	}
	
	
	void showLoot()
	{
		
		Vector3 pos = new Vector3(transform.position.x, transform.position.y + transform.localScale.y/2, transform.position.z);
		GameObject tempLoot = Instantiate(TextPrefab, pos, Quaternion.identity) as GameObject;
		tempLoot.GetComponent<TextMesh>().text = Gun.GetComponent<Weapon>().gunList[Loot].GunName.ToLower();
		
	}
}
