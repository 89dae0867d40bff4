using UnityEngine;

/// <summary>
/// Multiplication mode button; a tap that begins and ends on it selects operator 2.
/// </summary>
public class Mult : MonoBehaviour {
	public GameObject place;
	public Vector3 offset;
	Camera cam;
	bool touched;

	// Use this for initialization
	void Start () {
		//Asing camera
		cam = Camera.main;
		//Normal buttons size
		ButtonNormal();
	}
	
	// Update is called once per frame
	void Update () {
		//Touch control of levels
		if(Input.touchCount > 0){
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touchModeMult = Input.GetTouch(i);
				//If touch begin
				if(touchModeMult.phase == TouchPhase.Began){
					if(guiTexture.HitTest(touchModeMult.position)){
						ButtonTouch();
						touched = true;
					}
				}
				//If touch end and out of control
				if(touchModeMult.phase == TouchPhase.Moved || touchModeMult.phase == TouchPhase.Ended){
					// Dragging or lifting off the button cancels the press.
					if(!guiTexture.HitTest(touchModeMult.position)){
						ButtonNormal();
						touched = false;
					}		
				}
				//If touch end
				if(touchModeMult.phase == TouchPhase.Ended){	
					if(guiTexture.HitTest(touchModeMult.position)){
						// Selects only when the same press began on the button.
						if(touched){			
							//Sound effect
							audio.Play();
							//Change texture
							cam.GetComponent<MainSelectMode>().SetTextures(2);
							ButtonNormal();
							touched = false;
						}
					}
				}
			}
		}
	}
	/* TOUCH FUNCTIONS*/
	//Touch function
	void ButtonTouch () {
		guiTexture.pixelInset = new Rect (0f, 0f,Screen.height/10, Screen.height/10);
		offset = new Vector3(-1,-1,0);
		// Position follows the place object plus offset, converted to viewport coordinates.
		transform.position = cam.WorldToViewportPoint(place.transform.position + offset);
		guiTexture.color = new Vector4(0.7f, 0.7f, 0.7f,0.5f);
	}
	//Return to normal button
	void ButtonNormal () {
		guiTexture.pixelInset = new Rect (0f, 0f, Screen.height/8, Screen.height/8);
		offset = new Vector3(-1.2f,-1.25f,0);
		transform.position = cam.WorldToViewportPoint(place.transform.position + offset);
		guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f,0.5f);
	}
}
