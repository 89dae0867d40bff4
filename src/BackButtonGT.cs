/*
 * Runs a touch back button drawn as a GUI texture: a touch that begins on it shows the pressed
 * texture and arms it, and moving or releasing off it disarms it. Releasing on it while armed
 * plays its sound and loads the MainMenu scene.
 */
using UnityEngine;

public class BackButtonGT : MonoBehaviour {

	public Texture backNor;
	public Texture backAct;
	public bool touched;

	void Start () {

		// Placed and sized from the screen, e.g. 1280x720 gives x 64, y 18, width 120 and height
		// 72 pixels.
		guiTexture.pixelInset=new Rect(Screen.width/20,Screen.height/40,Screen.height/6,Screen.height/10f);
		touched=false;
	}
	void Update () {
	
		if(Input.touchCount>0)
		{
			for(int i=0; i<Input.touchCount;i++)
			{
				Touch touch=Input.GetTouch(i);
				
				if(touch.phase ==TouchPhase.Began)
				{
					if(guiTexture.HitTest(touch.position))
					{
						guiTexture.texture=backAct;
						touched=true;
						
					}
				}
				
				else if(touch.phase ==TouchPhase.Ended)
				{
					if(!guiTexture.HitTest(touch.position))
					{
						guiTexture.texture=backNor;
						touched=false;
					}
					else if(touch.phase ==TouchPhase.Ended && guiTexture.HitTest(touch.position) && touched)
					{
						audio.Play();
						guiTexture.texture=backNor;
						
						Application.LoadLevel("MainMenu");
						touched = false;
					}
				
				}
				else if(touch.phase==TouchPhase.Moved)
				{
					if(!guiTexture.HitTest(touch.position))
					{
						guiTexture.texture=backNor;
						touched=false;
					}
				}
			}
		}	
	}
}
