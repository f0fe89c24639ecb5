/*
 * Moves toward the object tagged Player and attacks it when in range: within 2.5 units for a boss
 * and 1 unit otherwise, at most once per attackSpeed seconds. Every fps seconds it also tilts
 * between +5 and −5 degrees and hops. applyDamage lowers health, shows a floating number (or
 * updates the health bar for a boss), and calls Death once health reaches zero. Death reports the
 * kill, swaps the texture, may drop an item, and one second later lets Update fade the object out
 * and destroy it; the zombie also fades when Level.dead is set.
 */
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour {
	GameObject Target;	
	int curSprite = 0;	
	float lastAni = 0;	
	float[] dir = {5f, -5f};	
	float Alpha = 1f;	
	bool dead = false;	
	bool fade = false;	
	/// <summary>
	/// Captured in Start from the inspector health, so the health bar scales against the starting
	/// value.
	/// </summary>
	float maxHealth = 0;
	
	public GameObject lootBox;
	public GameObject medKit;
	public float moveSpeed = 0.25f;
	public float fps = 0.5f;
	public GameObject DamagePrefab;
	public GameObject healthBar;
	public Texture2D deadTexture;
	public float health;
	float lastAttack = 0;
	public float attackSpeed;
	public int attackDamage;
	public bool boss = false;
	int pos = 0;
			
	void Start () {
		maxHealth = health;
		LookAtTarget();
	}
	
	void LookAtTarget() {
		// A positive x gets a negative x-scale and a negative x gets a positive one; at exactly x
		// = 0 the scale is left unchanged.
		if(0 < transform.position.x) {
			transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}
		else if(0 > transform.position.x) {
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}
	}
	
	void Update () {
		if(fade || Level.dead)
			FadeAway();
		if(dead || Level.dead)
			return;
		if(!Target)
		{
			Target = GameObject.FindGameObjectWithTag("Player");
			// Only runs while Target is unset, and switches off physical contact with the player
			// so the zombie can reach attack range.
			Physics.IgnoreCollision(transform.collider, Target.collider);
		}
		animateSprite();
		
		if(boss) {
			if(Vector3.Distance(transform.position, Target.transform.position) < 2.5) {
				Attack();
			}
		}
		else {
			if(Vector3.Distance(transform.position, Target.transform.position) < 1) {
				Attack();
			}
		}
		walk();
	}
	
	void walk() {
		transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, moveSpeed * Time.deltaTime);
	}
	
	void UpdateHealthBar() {
		if(healthBar.activeSelf == false){
			healthBar.SetActive(true);
		}		
		// Health 50 of a maximum of 200 gives a bar x-scale of 0.1; a full bar is 0.4, and
		// overkill is clamped to 0.
		float destx = (health / maxHealth) * 100;
		float scalex = (destx * 0.4f) / 100;
		if(scalex < 0)  scalex = 0;
		healthBar.transform.localScale = new Vector3(scalex, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
	}
	
	void animateSprite() {
		if(Time.time > lastAni + fps) {
			lastAni = Time.time;
			curSprite++;
			// curSprite goes 1, 2, 3..., so the tilt alternates −5, 5, −5, and so on.
			rotate(dir[curSprite % 2]);
			Jump();
		}
	}
	
	void Attack() {
		if(Time.time > lastAttack + attackSpeed) {
			lastAttack = Time.time;
			Target.GetComponent<Player>().takeDamage(attackDamage);
			LookAtTarget();
		}
	}
	
	void rotate(float z) {
		transform.eulerAngles = new Vector3(transform.rotation.x, transform.rotation.y, z);
	}
	
	void Jump() {
		rigidbody.AddForce(0, 50, 0);
	}
	
	public float applyDamage(int damage) {		
		health -= damage;
		
		if(health <= 0) {
			// The dead flag ensures that hits landing after death never run Death a second time.
			if(!dead){
				if(!boss)
					showDamage(damage);
				Death();				
			}
		}
		else if(!dead){
			if(!boss)
				showDamage(damage);
		}
		
		if(boss)
			UpdateHealthBar();
		// The return value can be negative after an overkill.
		return health;
	}
	
	void Death() {
		dead = true;
		if(!Level.dead){
			if(Target)
				Target.GetComponent<Score>().Kill(transform.name);
		}
		// Assigning the constraints replaces any earlier ones, which leaves y-position and
		// z-rotation free while the body falls.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		renderer.material.mainTexture = deadTexture;
		StartCoroutine(WaitForFade());
		dropItem();
	}
	
	IEnumerator WaitForFade() {
		yield return new WaitForSeconds(1);
		fade = true;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		// Disabling the collider lets projectiles pass through the corpse while it fades.
		renderer.collider.enabled = false;
	}
	
	void FadeAway() {
		// The alpha decays exponentially; at 60 fps it falls by about 3.3% per frame and reaches
		// 0.05 after roughly 1.5 seconds.
		Alpha = Mathf.Lerp(Alpha, 0, 2 * Time.deltaTime);
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, Alpha);

		if(Alpha <= 0.05) {
			Destroy(gameObject);
		}
	}
	
	void showDamage(int damage) {
		pos++;
		int side = pos % 2;
		// The integer overload returns 0 to 4, so each offset ends up between 0.0 and 0.4.
		float xOffset = Random.Range(0, 5);
		float yOffset = Random.Range(0, 5);
		xOffset /= 10;
		yOffset /= 10;
		// pos becomes 1 on the first call, so successive numbers alternate between the negative
		// and positive side.
		if(side == 1) {
			xOffset = -xOffset;
			yOffset = -yOffset;
		}
		Vector3 offset = new Vector3(transform.position.x + xOffset, transform.position.y + transform.localScale.y/2 + yOffset, transform.position.z);
		GameObject go = Instantiate(DamagePrefab, offset, Quaternion.identity) as GameObject;
		go.GetComponent<TextMesh>().text = "" + damage;
	}
	
	void dropItem() {
		// The integer overload gives 0 to 99. A first roll of 51–59 (9%) gates a second roll:
		// 46–54 (9%) drops a loot box and 66–79 (14%) drops a medkit, which works out to about
		// 0.8% and 1.3% per kill.
		float r = Random.Range(0, 100);
		if(r > 50 && r < 60) {
			r = Random.Range(0, 100);
			if(r > 45 && r < 55) {
				dropLootBox();
			}
			else if(r > 65 && r < 80) {
				dropMedKit();
			}
		}
	}
	
	void dropLootBox() {
		if(!lootBox)
			return;
		// The drop keeps the prefab's own height and takes the zombie's x and z.
		Vector3 pos = new Vector3(transform.position.x, lootBox.transform.position.y, transform.position.z);
		Instantiate(lootBox, pos, lootBox.transform.rotation);
	}
	
	void dropMedKit() {
		if(!medKit)
			return;
		Vector3 pos = new Vector3(transform.position.x, medKit.transform.position.y, transform.position.z);
		Instantiate(medKit, pos, medKit.transform.rotation);
	}
}
