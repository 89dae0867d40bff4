/*
 * Turns a GUITexture into a touch button placed, in viewport coordinates, at an offset from the
 * object in place. A touch that begins and ends on it plays the attached audio and asks
 * MainSelectMode on the main camera for mode index 0.
 */
using UnityEngine;

public class Suma : MonoBehaviour {
		
	public GameObject place;
	public Vector3 offset;
	private Camera cam;
	private bool touched;

	// Use this for initialization
	void Start () {
		cam = Camera.main;
		ButtonNormal();
	}
	
	// Update is called once per frame
	void Update () {	
		if(Input.touchCount>0){
			for(int i = 0; i < Input.touchCount; i++){
				Touch thisTouch = Input.GetTouch(i);
				if((thisTouch.phase == TouchPhase.Began) && guiTexture.HitTest(thisTouch.position)){
					ButtonTouch();
					touched = true;
				}
				if((thisTouch.phase == TouchPhase.Moved)||(thisTouch.phase == TouchPhase.Ended)){
					if(!guiTexture.HitTest(thisTouch.position)){
						ButtonNormal();
						touched=false;
					}
				}
				// Fires only if the release lands on the texture and touched is still set; a
				// finger that slid off was already cleared by the check above.
				if((thisTouch.phase == TouchPhase.Ended) && guiTexture.HitTest(thisTouch.position) && touched){
					audio.Play();
					cam.GetComponent<MainSelectMode>().SetTextures(0);
					ButtonNormal();
					touched = false;
				}
			}
		}
	}
	
	void ButtonTouch(){
		// The pressed square is a tenth of the screen height versus an eighth normally, for
		// example 80 versus 100 pixels at a height of 800.
		guiTexture.pixelInset = new Rect(0, 0, Screen.height / 10, Screen.height / 10);
		offset = new Vector3 (-1f, -1.0f, 0);
		transform.position = cam.WorldToViewportPoint (place.transform.position + offset);
		guiTexture.color = new Vector4(0.7f,0.7f,0.7f,0.5f);
	}
	void ButtonNormal(){
		guiTexture.pixelInset = new Rect(0, 0, Screen.height / 8, Screen.height / 8);
		offset = new Vector3 (-1.2f, -1.25f, 0);	
		transform.position = cam.WorldToViewportPoint (place.transform.position + offset);
		guiTexture.color = new Vector4(0.5f,0.5f,0.5f,0.5f);
	}
}
