/*
 * Makes this GUITexture a touch button shown at an offset from the place object, converted to
 * viewport coordinates. A touch that starts and ends on it plays the attached audio and selects
 * mode index 4 through MainSelectMode on the main camera.
 */
using UnityEngine;

public class all : MonoBehaviour {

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
				// Moving or lifting outside the texture restores the normal look and cancels the
				// press.
				if((thisTouch.phase == TouchPhase.Moved)||(thisTouch.phase == TouchPhase.Ended)){
					if(!guiTexture.HitTest(thisTouch.position)){
						ButtonNormal();
						touched=false;
					}
				}
				if((thisTouch.phase == TouchPhase.Ended) && guiTexture.HitTest(thisTouch.position) && touched){
					audio.Play();
					cam.GetComponent<MainSelectMode>().SetTextures(4);
					ButtonNormal();
					touched = false;
				}
			}
		}
	}

	void ButtonTouch(){
		guiTexture.pixelInset = new Rect(0, 0, Screen.height / 10, Screen.height / 10);
		offset = new Vector3 (-1f, -1.0f, 0);
		transform.position = cam.WorldToViewportPoint (place.transform.position + offset);
		guiTexture.color = new Vector4(0.7f,0.7f,0.7f,0.5f);
	}
	void ButtonNormal(){
		// Screen.height is an int, so the size uses integer division: a height of 1085px gives a
		// 135px square.
		guiTexture.pixelInset = new Rect(0, 0, Screen.height/ 8, Screen.height / 8);
		offset = new Vector3 (-1.2f, -1.25f, 0);	
		transform.position = cam.WorldToViewportPoint (place.transform.position + offset);
		guiTexture.color = new Vector4(0.5f,0.5f,0.5f,0.5f);
	}
}
