using UnityEngine;

/// <summary>
/// Draws an arrow texture at the screen edge that points toward goTarget.
/// </summary>
public class arrowTest : MonoBehaviour {

	public Transform goTarget;
	public Texture targetArrow;
	private Vector2 pivot;
	private Vector3 screenPos;
	public float angle = 0.0f;

	public arrowTest(){
		
	}
	
	void OnGUI(){
		if(goTarget)
		{
			screenPos = Camera.main.WorldToScreenPoint(goTarget.position);
			//Checks the x position of the arrow
			if(screenPos.x  < 0)
			{
				//Sets the actual x position of the arrow to 0
				screenPos.x = 0;
				// An angle of 180 flips the arrow to point left; 0 points right.
				angle = 180;
			}
			else if (screenPos.x > Screen.width)
			{
				angle = 0;
				// Pulled in by the 50-pixel arrow width so the arrow stays on screen.
				screenPos.x = Screen.width -50 ;
			}
			
			//Checks the y position of the arrow
			else if(screenPos.y < 0)
			{
				screenPos.y = 50;
			}
			else if(screenPos.y > Screen.height)
			{
				//Sets the actual y position of the arrow to the height of the screen
				screenPos.y = Screen.height ;
			}
			
			
			// True for every x except the exact centre, so the arrow is almost always pinned to y
			// = Screen.height.
			if(screenPos.x<Screen.width/2f || screenPos.x> Screen.width/2f){
				print("Y Less than 0"+screenPos.y);
				screenPos.y = Screen.height;
			}
			
			//Draws the arrow
			Rect rect = new Rect(screenPos.x ,Screen.height - screenPos.y ,50, 50);
			pivot = new Vector2(rect.xMin + (rect.width * 0.5f), rect.yMin + (rect.height * 0.5f));
			// Rotates about the centre of the arrow so it turns in place.
			GUIUtility.RotateAroundPivot(angle,pivot);
			GUI.DrawTexture(rect,targetArrow);
		}
	}

	
	void Update(){
	}
}
