/*
 * Draws the ammo display for the Weapon on the same GameObject, reading its values on every GUI
 * pass. It shows a label with the magazines left, prefixed with "reloading" while a reload runs,
 * and a bar whose width eases toward the fraction of the magazine that is still loaded.
 */
using UnityEngine;
using System.Collections;

public class WeaponGUI : MonoBehaviour {
	public Rect Group;
	public float width;
	public float tWidth;
	public GUIStyle style;
	public GUIStyle BoxStyle;
	public GUIStyle OverlayStyle;
	float Ammo = 1;
	float Magazine = 1;
	float Rounds = 1;
	Weapon weapon;
	bool reloading = false;
	
	void Start () {		
		// The group sits 41% of the screen width from the right edge and is 40% of the width wide;
		// its height is 2.5% of the width.
		Group = new Rect(Screen.width - Screen.width * 0.41f, Screen.height * 0.1f, Screen.width * 0.4f, Screen.width * 0.025f);
		weapon = GetComponent<Weapon>();
	}
	
	void OnGUI() {
		Ammo = weapon.Ammo;
		Magazine = weapon.Magazine;
		Rounds = weapon.Rounds;
		if(reloading)
			GUI.Label(new Rect(Group.x + Group.width - 100, Group.y * 2 - 15, 100, 30), "reloading" + "  -  " + (Rounds / Magazine - weapon.totalMagazinesFired).ToString(), style);
		else
			GUI.Label(new Rect(Group.x + Group.width - 100, Group.y * 2 - 15, 100, 30), (Rounds / Magazine - weapon.totalMagazinesFired).ToString(), style);
		GUI.BeginGroup(Group);
		// Ammo 15 of Magazine 30 gives half the group width.
		width = Group.width * (Ammo / Magazine);
        GUI.Box(new Rect(Group.width - tWidth, 0, tWidth, Group.height), string.Empty, BoxStyle);
		GUI.Box(new Rect(0, 0, Group.width, Group.height), string.Empty, OverlayStyle);
		GUI.EndGroup();
		
	}
	
	public IEnumerator ShootGUI() {
		float hold = width;
		width = 0;
		yield return new WaitForSeconds(weapon.ShootSpeed);
		width = hold;
	}
	
	void Update () {
		// At 60 fps the lerp factor is about 0.83, so the bar closes most of the gap each frame;
		// Lerp clamps factors above 1.
		tWidth = Mathf.Lerp(tWidth, width, 50 * Time.deltaTime);
		reloading = weapon.reloading;
	}
}
