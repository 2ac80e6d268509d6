/*
 * Vehicle selection screen: holding the mouse over the f1 or f2 button shows truck1 or truck3.
 * Clicking a collider named flight1 or flight3 records the choice in the static selectedflight and
 * loads the Loading scene with world1 as the target.
 */
using UnityEngine;

public class flightselection : MonoBehaviour {

	GUITexture f1,f2,f3,f4,f5;
	GameObject flight1,flight2;
	public static string selectedflight;
	RaycastHit hit=new RaycastHit();
 	Ray ray  =new Ray();
	// Use this for initialization
	void Start () {
		f1=GameObject.Find("f1").guiTexture;
		// Each button is a square of Screen.width/8 pixels using integer division, so a
		// 1280-pixel-wide screen gives 160. The five buttons differ only in their y offset.
		f1.pixelInset=new Rect(0.79f, 0.71f, Screen.width/8, Screen.width/8);
		f2=GameObject.Find("f2").guiTexture;
		f2.pixelInset=new Rect(0.79f, 0.61f, Screen.width/8, Screen.width/8);
		f3=GameObject.Find("f3").guiTexture;
		f3.pixelInset=new Rect(0.79f, 0.51f, Screen.width/8, Screen.width/8);

		f4=GameObject.Find("f4").guiTexture;
		f4.pixelInset=new Rect(0.79f, 0.41f, Screen.width/8, Screen.width/8);
		f5=GameObject.Find("f5").guiTexture;
		f5.pixelInset=new Rect(0.79f, 0.31f, Screen.width/8, Screen.width/8);
		flight1=GameObject.Find("truck1");

		flight2=GameObject.Find("truck3");
		flight1.SetActive(true);
		flight2.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// GetMouseButton is true on every frame the button is held, so the preview follows the
		// pointer while dragging. Only f1 and f2 are tested in move.
		if(Input.GetMouseButton(0))
		{
			move(Input.mousePosition);
		}
		if(Input.GetMouseButtonDown(0))
		{
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);

			// Only hits within 100 units count. Both accepted names share gotolevel, which sets
			// Loading.levelName before the scene switch.
			if(Physics.Raycast(ray, out hit, 100))
				{
				if(hit.collider.name=="flight1")
				{
					selectedflight="flight1";
					gotolevel();
					print("truck1 hitted");
				}
				if(hit.collider.name=="flight3")
				{
					selectedflight="flight3";
					gotolevel();
					print("truck1 hitted");
				}
				print("colname"+hit.collider.name);
			}
		}
	}

	void move(Vector2 position)
	{
		if(f1.GetScreenRect().Contains(position))
		{
			flight1.SetActive(true);
			flight2.SetActive(false);
		}
		if(f2.GetScreenRect().Contains(position))
		{
			flight1.SetActive(false);
			flight2.SetActive(true);
		}
	}
	void gotolevel()
	{
		Loading.levelName="world1";
		Application.LoadLevel("Loading");
	}
}
