/*
 * Draws a menu strip across the top fifth of the screen with five image buttons. A click asks the
 * MainSelectMode component on the main camera to switch to a mode index from 0 to 4. All buttons
 * share one button style, so each button swaps that style's normal and pressed backgrounds just
 * before its own GUI.Button call.
 */
using UnityEngine;

public class SelectMode : MonoBehaviour {
	
	public GUISkin Skin;	
	public Texture2D sumaN;
	public Texture2D sumaA;
	public Texture2D restaN;
	public Texture2D restaA;
	public Texture2D multN;
	public Texture2D multA;
	public Texture2D divN;
	public Texture2D divA;
	public Texture2D allN;
	public Texture2D allA;	
	
	void OnGUI() {				
		
		GUI.skin = Skin;
		
		float pixelOffsetForBoxWidth=1.00f;
		float pixelOffsetForBoxHeight=0.2f;		
		
		// Spans the full screen width and 20% of the height, anchored at the top-left corner
		// because both origin terms are multiplied by zero.
		Rect boxSize = new Rect(Screen.width * 0/2, Screen.height * 0/2, Screen.width * pixelOffsetForBoxWidth, Screen.height * pixelOffsetForBoxHeight);
		GUI.Box(boxSize, "");
		
		GUI.skin.button.normal.background = multN;
		GUI.skin.button.active.background = multA;		
		// Button x positions step by 0.1975 of the width (0, 0.1975, 0.395, 0.5925, 0.79), and y
		// alternates between 1% and 6% of the height. On a 1000px-wide screen the 215px-wide
		// buttons start at 0, 197.5, 395, 592.5 and 790.
		if (GUI.Button(new Rect((Screen.width * 0.00f)/2, (Screen.height * 0.02f)/2, Screen.width * 0.215f, Screen.height * 0.133f),""))
        {           
			Camera.main.GetComponent<MainSelectMode>().SetTextures(2);
        }
		 //OTHER BUTTONS				
		
		GUI.skin.button.normal.background = sumaN;
		GUI.skin.button.active.background = sumaA;
		if (GUI.Button(new Rect((Screen.width * 0.395f)/2, (Screen.height * 0.12f)/2, Screen.width * 0.215f, Screen.height * 0.133f),""))
        {           
			Camera.main.GetComponent<MainSelectMode>().SetTextures(0);
        }	
			
		GUI.skin.button.normal.background = allN;
		GUI.skin.button.active.background = allA;				
		if (GUI.Button(new Rect((Screen.width * 0.79f)/2, (Screen.height * 0.02f)/2, Screen.width * 0.215f, Screen.height * 0.133f),""))
        {           
			Camera.main.GetComponent<MainSelectMode>().SetTextures(4);
        }
			
		GUI.skin.button.normal.background = restaN;
		GUI.skin.button.active.background = restaA;			
		if (GUI.Button(new Rect((Screen.width * 1.185f)/2, (Screen.height * 0.12f)/2, Screen.width * 0.215f, Screen.height * 0.133f),""))
        {           
			Camera.main.GetComponent<MainSelectMode>().SetTextures(1);
        }
			
		GUI.skin.button.normal.background = divN;
		GUI.skin.button.active.background = divA;		
		if (GUI.Button(new Rect((Screen.width * 1.58f)/2, (Screen.height * 0.02f)/2, Screen.width * 0.215f, Screen.height * 0.133f),""))
        {           
			Camera.main.GetComponent<MainSelectMode>().SetTextures(3);
        }
	}
}
