/*
 * Press-and-release touch button anchored to the place object that, on a completed tap, plays its
 * sound and calls SetTextures(1) on the main camera's MainLevel. Began on the button sets touched,
 * a touch moving or ending elsewhere clears it, and only an Ended touch on the button with touched
 * still set fires the action.
 */
using UnityEngine;

public class RestaTexture : MonoBehaviour {

	public GameObject place;
	public Vector3 offset;
	Camera cam;
	bool touched;
	
	void Start () {
		cam = Camera.main;
		ButtonNormal();
	}
	void Update () {

		if(Input.touchCount>0)
		{
			for(int i=0; i<Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				
				if ( touch.phase == TouchPhase.Began )
				if( guiTexture.HitTest( touch.position ) )
				{
					ButtonTouch();
					touched = true;
				}

				if ( touch.phase == TouchPhase.Moved ||  touch.phase == TouchPhase.Ended )
				if( !guiTexture.HitTest( touch.position ) )
				{
					ButtonNormal();
					touched= false;
				}
				
				if( touch.phase == TouchPhase.Ended )
				if( guiTexture.HitTest( touch.position ) && touched)
				{
					audio.Play();
					cam.GetComponent<MainLevel>().SetTextures(1);
					ButtonNormal();
					touched= false;
				}
			}
		}
	}
	
	void ButtonTouch()
	{
		guiTexture.pixelInset = new Rect(0, 0, Screen.height/10, Screen.height/10); //Se agranda el Boton
		offset = new Vector3(-1f,-1f,0f); //Offset: necesario para que el boton siga la esquina de la pantalla
		transform.position = cam.WorldToViewportPoint(place.transform.position + offset); //Se coloca el Boton de manera pixel perfect
		guiTexture.color= new Vector4(0.7f,0.7f,0.7f,0.5f); //Se aclara el Boton
	}
	
	/// <summary>
	/// Default state, used at Start and after every release: the inset is Screen.height/8 square,
	/// or 90 pixels on a 720-pixel screen, with a 0.5 grey tint.
	/// </summary>
	void ButtonNormal()
	{
		guiTexture.pixelInset = new Rect(0, 0, Screen.height/8, Screen.height/8);
		offset = new Vector3(-1.2f,-1.25f,0f);
		transform.position = cam.WorldToViewportPoint(place.transform.position + offset);
		guiTexture.color= new Vector4(0.5f,0.5f,0.5f,0.5f);
	}
}
