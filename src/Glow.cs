/*
 * Exposes three public byte fields, r, g and b, editable in the Unity inspector.
 */
using UnityEngine;

public class Glow : MonoBehaviour {

	public byte r;
	public byte g;
	public byte b;
		
	void Update () {
	
	}
}
