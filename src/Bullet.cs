using UnityEngine;

public class Bullet : MonoBehaviour {
	public int Damage;
	public float Range;
	public float Speed;
	
	private Vector3 origin;
	
	void Start () {
		origin = transform.position;
	}
	
	void Update () {
		transform.Translate(Vector3.forward * Speed * Time.deltaTime);
		
		// Past its range the bullet is removed.
		if(Vector3.Distance(origin, transform.position) > Range)
			Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider hit)
	{
		// Only zombies are hurt; anything else is passed through.
		Zombie zombie = hit.GetComponent<Zombie>();
		if(!zombie)
			return;
		
		zombie.applyDamage(Damage);
		
		Rocket rocket = GetComponent<Rocket>();
		if(rocket)
			rocket.Explode();
		
		Destroy(gameObject);
	}
}
