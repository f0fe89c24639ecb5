/*
 * Turns one latched touch into aiming and firing for the current gun. Each frame, Update latches a
 * finger, ray finds where it hits the plane object, and aim moves the crosshair and turns the
 * weapon; Shoot then fires if the ShootSpeed cooldown since lastShot has passed. Shoot builds a
 * projectile from the stats that loadGun copied out of gunList, spends Ammo, and starts Reload
 * when the magazine is empty or GunExpire when the gun's round budget is used up. The reloading
 * and GunExpiring flags block Shoot while either coroutine is running, and GunExpire ends by
 * loading gun 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Gun {
	public string GunName;
	public GameObject Bullet;
	public float BulletSpeed;
	public float Range;
	public int Damage;
	public float ShootSpeed;
	public int Magazine;
	public int Rounds;
	public GameObject MuzzleFlash;
	public float RecoilSpeed;
	public float ReloadSpeed;
	public Material GunTexture;
	public Material GunReverseTexture;
	public Vector2 Scale;
	public float RecoilCircle;
	public Vector3 MuzzlePosition;
	public GameObject[] GunAudio;
}

public class Weapon : MonoBehaviour {
	public List<Gun> gunList;
	public GameObject plane;
	public GameObject[] mesh;
	public GameObject _mesh;
	public GameObject Crosshair;
	public Collider Player;
	public GameObject Muzzle;
	public Material Blank;
	
	/// <summary>
	/// Rounds left in the current magazine; Reload adds a full Magazine to it.
	/// </summary>
	public int Ammo = 0;
	
	private float lastShot = 0;
	/// <summary>
	/// fingerId of the touch that controls aiming, valid only while isLatched is true.
	/// </summary>
	private int latchedFinger = -1;
	private Touch[] touches = new Touch[0];
	private int pos = 0;
	
	[HideInInspector]
	public bool reloading = false;
	
	private string GunName;
	private GameObject Bullet;
	private float BulletSpeed;
	private float Range;
	private int Damage;
	
	[HideInInspector]
	public float ShootSpeed;
	
	[HideInInspector]
	public int Magazine;
	
	[HideInInspector]
	public int Rounds;
	
	private GameObject MuzzleFlash;
	private float RecoilSpeed;
	private float ReloadSpeed;
	private Material GunTexture;
	private Material GunReverseTexture;
	private Vector2 Scale;
	private float RecoilCircle;
	public GameObject[] GunAudio;
	
	/// <summary>
	/// Shots fired since the last loadGun; Shoot compares it with Rounds to decide when the gun
	/// expires.
	/// </summary>
	private int totalRoundsFired = 0;
	public int totalMagazinesFired = 0;
	private bool GunExpiring = false;
	
	private bool isLatched = false;
	
	void Start() {
		// Loading gun 0 also starts Reload, so the first magazine arrives only after ReloadSpeed
		// seconds.
		loadGun(0);
	}
	
	void OnGUI() {
		
	}
	
	void Update () {
		if (Level.dead || !Level.Playing)
			return;
		touches = Input.touches;
		
		foreach (Touch touch in touches){
			
			
			if(!isLatched)
			{
				// A touch latches only if its y exceeds 11% of the screen width; on a
				// 1000-pixel-wide screen y must be above 110.
				if(touch.position.y > Screen.width * 0.11f)
				{
					latchedFinger = touch.fingerId;
					isLatched = true;
				}
				
			}
			if(isLatched)
			{
				// Ending or cancelling any touch, not only the latched one, releases the latch.
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
					isLatched = false;
					
				}
				if (latchedFinger == touch.fingerId){
					ray(touch.position);
				}
			}
			
			
		}
	}
	
	void ray(Vector2 pos) {
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 100f)) {
			if(hit.transform.gameObject.Equals(plane)) {			
				aim(hit.point);
				
				// Shoot repeats this cooldown test because it is public and can be called
				// directly.
				if(Time.time > lastShot + ShootSpeed) {
					Shoot();
				}
				
				
			}
			
		}
	}
	
	void aim(Vector3 pos) {
		Crosshair.transform.position = pos;
		Crosshair.GetComponent<Crosshair>().last = Time.time;
		Crosshair.GetComponent<Crosshair>().Alpha = 1f;
		Crosshair.GetComponent<Crosshair>().Aim.renderer.material.color = new Color(1, 1, 1, 1);
		// The weapon looks at a point 0.25 above the hit, with z set to 0.
		Vector3 targ = new Vector3(pos.x, pos.y + 0.25f, 0f);	
		transform.LookAt(targ);
	}
	
	public void Shoot() {
		if(reloading || GunExpiring)
			return;
		
		// Recoil runs on its own RecoilSpeed interval after lastShot, which is separate from the
		// fire rate.
		if(Time.time > lastShot + RecoilSpeed) {
			Recoil();
		}
		if(Time.time > lastShot + ShootSpeed) {			
			GameObject go = Instantiate(Bullet, Muzzle.transform.position, transform.rotation) as GameObject;
			// A "Shell" prefab holds several child projectiles, and each child gets the gun's
			// stats.
			if(Bullet.name == "Shell") {
				foreach(Transform child in go.transform) {
					child.GetComponent<Bullet>().Damage = Damage;
					child.GetComponent<Bullet>().Range = Range;
					child.GetComponent<Bullet>().Speed = BulletSpeed;
				}
			}
			else if(Bullet.name == "Granade") {
				go.GetComponent<Bullet>().Damage = Damage;		         
		        go.GetComponent<Bullet>().Range = Range;
				// This projectile gets no scripted speed and is moved only by the physics force
				// below.
				go.GetComponent<Bullet>().Speed = 0f;		        		        
		        go.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * BulletSpeed);
				Physics.IgnoreCollision(go.collider, Player);
			}
			else {
				go.GetComponent<Bullet>().Damage = Damage;
				go.GetComponent<Bullet>().Range = Range;
				go.GetComponent<Bullet>().Speed = BulletSpeed;	
				Physics.IgnoreCollision(go.collider, Player);
			}
			
			Instantiate(GunAudio[0], Muzzle.transform.position, transform.rotation);
			
			lastShot = Time.time;
			GameObject flash = Instantiate(MuzzleFlash, Muzzle.transform.position, transform.rotation) as GameObject;
			flash.transform.parent = transform;
			Ammo--;
			totalRoundsFired++;
			// A gun named "AK47u" never expires. Otherwise, with Magazine 30 and a per-gun Rounds
			// of 3, the 90th shot starts GunExpire, and the return skips the reload check.
			if(totalRoundsFired == Rounds && GunName != "AK47u"){
				StartCoroutine(GunExpire());
				return;
			}
			if(Ammo <= 0) {
				StartCoroutine(Reload());
			}
		}
	}
	
	void Recoil() {
		Vector3 pos = transform.position;
		// The random offset lies within a circle of radius RecoilCircle and moves _mesh in x and y
		// only.
		Vector2 rng = Random.insideUnitCircle * RecoilCircle;
		Vector3 posNew = new Vector3(pos.x + rng.x, pos.y + rng.y, transform.position.z);						
		_mesh.transform.position = posNew;
	}
	
	IEnumerator Reload() {
		// A second call while a reload is running does nothing, so one reload never adds two
		// magazines.
		if(reloading) {}
		else {
			reloading = true;
			// With ReloadSpeed 2, the reload sound plays after 1 second and the ammo arrives 1
			// second after that, so the total wait is ReloadSpeed.
			yield return new WaitForSeconds(ReloadSpeed - 1);
			Instantiate(GunAudio[1], Muzzle.transform.position, transform.rotation);
			yield return new WaitForSeconds(1);
			Ammo += Magazine;
			totalMagazinesFired++;
			reloading = false;
		}
	}
	
	public void loadGun(int id) {
		Ammo = 0;
		
		GunName = gunList[id].GunName;
		Bullet = gunList[id].Bullet;
		BulletSpeed = gunList[id].BulletSpeed;
		Range = gunList[id].Range;
		Damage = gunList[id].Damage;
		ShootSpeed = gunList[id].ShootSpeed;
		Magazine = gunList[id].Magazine;
		// Rounds is stored as a total shot count: magazine size times the entry's magazine count.
		Rounds = Magazine * gunList[id].Rounds;
		MuzzleFlash = gunList[id].MuzzleFlash;
		RecoilSpeed = gunList[id].RecoilSpeed;
		ReloadSpeed = gunList[id].ReloadSpeed;
		GunTexture = gunList[id].GunTexture;
		GunReverseTexture = gunList[id].GunReverseTexture;
		Scale = gunList[id].Scale;
		RecoilCircle = gunList[id].RecoilCircle;
		GunAudio = gunList[id].GunAudio;
		
		mesh[0].renderer.material = GunTexture;
		mesh[1].renderer.material = GunReverseTexture;
		mesh[0].transform.localScale = new Vector3(Scale.x, 1, Scale.y);
		mesh[1].transform.localScale = new Vector3(Scale.x, 1, Scale.y);
		totalRoundsFired = 0;
		totalMagazinesFired = 0;
		Muzzle.transform.localPosition = gunList[id].MuzzlePosition;
		// Ammo is zeroed so that the Reload below leaves exactly one full magazine.
		Ammo = 0;
		StartCoroutine(Reload());
	}
	
	IEnumerator GunExpire() {
		GunExpiring = true;
		// The gun blanks after half a second and is replaced after another half second, so
		// GunExpiring holds Shoot off for about one second.
		yield return new WaitForSeconds(0.5f);
		mesh[0].renderer.material = Blank;
		mesh[1].renderer.material = Blank;
		yield return new WaitForSeconds(0.5f);
		loadGun(0);
		GunExpiring = false;
	}
}
