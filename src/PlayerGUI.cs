/*
 * Draws a heart bar for health and two arrow images, and in Update turns touches inside the arrow
 * rectangles into Player.moveLeft or moveRight calls at speed 2.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour {
	
	public Player Player;
	public Texture2D Heart;
	public Texture2D HalfHeart;
	public float HeartScale;
	
	public Texture2D LeftArrow;
	public Texture2D RightArrow;
	Rect MoveLeft;
	Rect MoveRight;
	
	void Start()
	{
		HeartScale = Screen.width * 0.05f;
	
		MoveLeft = new Rect(Screen.width * 0.05f, Screen.height - (Screen.width * 0.1f), Screen.width * 0.1f, Screen.width * 0.1f);
		MoveRight = new Rect(MoveLeft.x + MoveLeft.width + (Screen.width * 0.025f), MoveLeft.y, Screen.width * 0.1f, Screen.width * 0.1f);
		
	}
	
	void OnGUI () {
		
			// The group is health/10 hearts wide and anchored to the right edge, so it clips the
			// fixed 11 hearts; with health 50 and HeartScale 50, the group is 250 px wide and
			// shows five hearts.
			Rect healthPos = new Rect(Screen.width - (Player.health/10)*HeartScale, 0, (Player.health/10)*HeartScale, HeartScale);

			GUI.BeginGroup(healthPos);		
			for(int i = 0; i < 11; i++)
			{
				GUI.Label(new Rect(healthPos.width-i*HeartScale, 0, HeartScale, HeartScale), Heart);
			}
			GUI.EndGroup();
			
			GUI.Label(MoveLeft, LeftArrow);
			GUI.Label(MoveRight, RightArrow);
	}
	
	void Update () {
	
		if (!Level.Playing || Level.dead)
			return;
		
		Touch[] touches = Input.touches;
		foreach(var touch in touches)
		{
			// Touch y counts up from the bottom while GUI rects count down from the top, so y is
			// flipped before the hit test.
			if(MoveLeft.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))) {
				Player.moveLeft(2f);
			}
			if(MoveRight.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))) {
				Player.moveRight(2f);
			}			
		}
		
	}
}
