/*
 * Controls the player character while Level.Playing is true. A nonzero h, or calls from PlayerGUI,
 * move it sideways through a CharacterController with a rocking sprite and small hops. Damage and
 * healing adjust health, which is capped at 100. At zero health it sets Level.dead, waits one
 * second, fades the MeshToAlpha renderers and, once they are nearly transparent, clears
 * Level.Playing and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	
	public GameObject crosshair;
	public GameObject gun;
	public GameObject mesh;
	public GameObject DamagePrefab;
	
	public float health;
	public float speed;
	public float h;

	public Texture2D deadTexture;
	public Transform[] MeshToAlpha;

	float[] dir = {2.5f, -2.5f};
	int curSprite;
	float lastAni;
	float fps = 0.1f;
	float gLPos;
	float gRPos;
	
	bool fade;
	float Alpha = 1f;
	private CharacterController characterController;


	
	void Start () {
		characterController = GetComponent<CharacterController> ();
	}

	void Update () {

		if(!Level.Playing)
			return;

		if (fade)
			FadeAway();

		if(Level.dead)
			return;
		
		// Each direction check zeroes rigidbody velocity when it does not apply, so after any move
		// the other check still clears it; sideways travel comes only from the
		// CharacterController.
		if(h > 0)
			moveRight(speed);
		else
			rigidbody.velocity = Vector3.zero;
		
		if(h < 0)
			moveLeft(speed);
		else
			rigidbody.velocity = Vector3.zero;
		
		if(h == 0)
			mesh.transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	public void moveLeft(float _speed){		
		
		Vector3 forwardMovement = Vector3.left * _speed * Time.deltaTime;
		
		characterController.Move (forwardMovement);
	
		animateSprite();

	}
	public void moveRight(float _speed)
	{

		Vector3 forwardMovement = Vector3.right * _speed * Time.deltaTime;
		
		characterController.Move (forwardMovement);
		
		animateSprite();
		
	}

	public void rotateY(float angle)
	{
		transform.eulerAngles = new Vector3(transform.rotation.x, angle, transform.rotation.z);
	
		// Only the exact angles 180 and 0 move the gun, to local z 0.1 or -0.1 respectively; any
		// other angle leaves it in place.
		if(angle == 180)
		{	
			gun.transform.localPosition = new Vector3(gun.transform.localPosition.x, gun.transform.localPosition.y, 0.1f);
		}
		
		if(angle == 0)
		{	
			gun.transform.localPosition = new Vector3(gun.transform.localPosition.x, gun.transform.localPosition.y, -0.1f);
		}
	}

	void animateSprite()
	{
		
		// Every 0.1 s curSprite advances and dir alternates the mesh tilt, for example 1 gives
		// -2.5° and 2 gives 2.5°, with an upward force for each hop.
		if(Time.time > lastAni + fps) 
		{
			lastAni = Time.time;
			curSprite++;
			rotateZ(dir[curSprite % 2]);
			Jump();
		}
		
	}



	void rotateZ(float angle)
	{
		mesh.transform.localEulerAngles = new Vector3(0,0, angle);
	}

	void Jump()
	{
		rigidbody.AddForce(0,50,0);
	}

	
	public void giveHealth(float _health) {
		health = health + _health;
		
		if(health > 100)
			health = 100;
	}

	int pos;
	public void takeDamage(int damage)
	{
		health = health-damage;	
		// The Level.dead check makes Death run only once, even when later hits push health further
		// below zero.
		if(health <= 0 && Level.dead == false)
			Death();

		showDamage(damage);
	}

	void showDamage(int damage)
	{
		// Odd counts negate the offset, so successive damage numbers alternate sides at 0, 0.1 up
		// to 0.4 units from centre.
		pos++;
		int side = pos % 2;

		float rPos = Random.Range(0,5);
		rPos = rPos / 10;

		if(side == 1)
			rPos = -rPos;

		Vector3 offset = new Vector3(transform.position.x + rPos, transform.position.y + transform.localScale.y/2, transform.position.z);
		GameObject tempDamage = Instantiate(DamagePrefab, offset, Quaternion.identity) as GameObject;
		tempDamage.GetComponent<TextMesh>().text = "" + damage;
		tempDamage.GetComponent<TextMesh>().color = Color.red;
	}

	
	void Death() 
	{

		Level.dead = true;
		rigidbody.constraints =  RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		StartCoroutine(WaitForFade());
	}
	
	IEnumerator WaitForFade()
	{
		yield return new WaitForSeconds(1);
		
		fade = true;
		
		// Making the body kinematic without gravity keeps physics from moving it during the fade.
		this.rigidbody.useGravity = false;
		this.rigidbody.isKinematic = true;
	}
	
	void FadeAway() 
	{
		Alpha = Mathf.Lerp(Alpha, 0f, 1f * Time.deltaTime);
		foreach(Transform child in MeshToAlpha) {
			child.renderer.material.color = new Color(child.renderer.material.color.r, child.renderer.material.color.g, child.renderer.material.color.b, Alpha);
		}
		
		if(Alpha <= 0.05)
		{
			Level.Playing = false;
			Destroy(gameObject);
		}
	}
}
