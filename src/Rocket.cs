/*
 * Explode creates the Explosion prefab at the rocket's position, using the prefab's own rotation.
 */
using UnityEngine;

public class Rocket : MonoBehaviour 
{
	public GameObject Explosion;

	public void Explode()
	{
		Instantiate(this.Explosion, transform.position,  this.Explosion.transform.rotation);
	}
}
