using UnityEngine;

/// <summary>
/// Level button; a full tap stores its number and starts the level.
/// </summary>
public class SelectLevel : MonoBehaviour {
	bool touched;

	// Use this for initialization
	void Start () {
		ButtonNormal();
	}
	
	// Update is called once per frame
	void Update () {
		//Touch control of levels
		if(Input.touchCount > 0){
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touchLevels = Input.GetTouch(i);
				//If touch begin
				if(touchLevels.phase == TouchPhase.Began){
					if(guiTexture.HitTest(touchLevels.position)){
						ButtonTouch();
						touched = true;
					}
				}
				//If touch end and out of control
				if(touchLevels.phase == TouchPhase.Moved || touchLevels.phase == TouchPhase.Ended){
					// Dragging or lifting off the button cancels the press.
					if(!guiTexture.HitTest(touchLevels.position)){
						ButtonNormal();
						touched = false;
					}		
				}
				//If touch end
				if(touchLevels.phase == TouchPhase.Ended){	
					if(guiTexture.HitTest(touchLevels.position)){
						if(touched){			
							//Sound effect
							audio.Play();
							ButtonNormal();
							touched = false;
							//Store level choosed 
							PlayerPrefs.SetInt("LevelElected", int.Parse(transform.FindChild("Text").guiText.text));
							//Loading main scene
							Application.LoadLevel("MainLevel");
						}
					}
				}
			}
		}
	}
	
	/* TOUCH FUNCTIONS*/
	//Touch function
	void ButtonTouch () {
		// Shrinks from a fifth to a sixth of screen height, moved inward so it stays roughly
		// centred.
		guiTexture.pixelInset = new Rect (Screen.width*0.03f, Screen.height*0.02f,Screen.height/6, Screen.height/6);
		guiTexture.color = new Vector4(0.7f, 0.7f, 0.7f,0.5f);
	}
	//Return to normal button
	void ButtonNormal () {
		guiTexture.pixelInset = new Rect (0f, 0f, Screen.height/5, Screen.height/5);
		guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f,0.5f);
		transform.FindChild("Text").guiText.pixelOffset = new Vector2(Screen.width*0.15f,Screen.height*0.1f);
	}
}
