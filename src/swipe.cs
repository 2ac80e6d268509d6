/*
 * Moves the gear GUITexture according to swipe direction, using the pointer positions saved at
 * press (pos1) and release (pos2). Update re-applies the last swipe every frame, because both
 * positions persist until the next press sets them equal.
 */
using UnityEngine;

public class swipe : MonoBehaviour {
	Vector2 pos1;
	Vector2 pos2;
	bool isdown;
	bool isup;
	bool isright;
	bool isclicked;
	public GUITexture gear;
	// Use this for initialization
	void Awake () {

		gear.pixelInset=new Rect(0, 0-gear.pixelInset.height+.1f, Screen.width/10, Screen.width/10);
	}
	void Update()
	{
		// A swipe must cover more than 80 pixels: pressing at x=100 and releasing at x=250 gives
		// -150, a right swipe. Horizontal swipes are ignored while isup is set, and vertical ones
		// while isright is set.
		if((pos1.x-pos2.x)>80 &&!isup)
		{
			print("left swipe");
			gear.pixelInset=new Rect(0-gear.pixelInset.height/18, 0-gear.pixelInset.height/1.5f, Screen.width/10, Screen.width/10);
			isright=false;
		}
		if((pos1.x-pos2.x)<-80 && !isup)
		{
			print("right");
			gear.pixelInset=new Rect(gear.pixelInset.height, 0-gear.pixelInset.height/1.5f, Screen.width/10, Screen.width/10);
			isright=true;
		}
		if((pos1.y-pos2.y)>80 &&!isright)
		{
			print("down swipe");
			gear.pixelInset=new Rect(0, 0-gear.pixelInset.height/1.5f, Screen.width/10, Screen.width/10);
			isdown=true;
			isup=false;
		}
		
		
		if((pos1.y-pos2.y)<-80 && !isright)
		{
			print("up");
			gear.pixelInset=new Rect(0, gear.pixelInset.height, Screen.width/10, Screen.width/10);
			isup=true;
			isdown=false;
		}
		
		
		print(" isdown "+isdown+" isup "+isup+" isright "+isright);

	}
	void OnMouseDown()
	{
	 	isclicked=true;	
		pos1 = Input.mousePosition;
		pos2 = Input.mousePosition;
	}
	
	void OnMouseUp()
	{
	 isclicked=false;
		pos2 = Input.mousePosition;
	}
}
