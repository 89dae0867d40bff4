using UnityEngine;

/// <summary>
/// Scrolls the level list back by one view through MainSelectMode.ChangeLevels(actual-1).
/// </summary>
public class UpLevelsButton : MonoBehaviour {

	public Texture upNor;
	public Texture upAct;
	
	//Variable para saber si fue tocado el botón
	public bool touched;
	
	Camera cam;
	
	void Start () {
		cam = Camera.main;
		guiTexture.pixelInset = new Rect(Screen.width*0.49f, Screen.height*0.02f, Screen.height*10/100, Screen.height*0.1f);
		
		touched = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0)
		{
			for(int i=0; i<Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				
				if ( touch.phase == TouchPhase.Began )
				if( guiTexture.HitTest( touch.position ) )
				{	
					guiTexture.texture = upAct;//Se aclara el Boton
					touched = true;
				}
				
				if ( touch.phase == TouchPhase.Moved ||  touch.phase == TouchPhase.Ended )
				if( !guiTexture.HitTest( touch.position ) )
				{
					guiTexture.texture = upNor;//Se oscurece el Boton
					touched= false;
				}
				
				if( touch.phase == TouchPhase.Ended )
				if( guiTexture.HitTest( touch.position ) && touched && guiTexture.enabled)
				{
					audio.Play();
					guiTexture.texture = upNor;//Se oscurece el Boton
					int actual= cam.GetComponent<MainSelectMode>().actualViewOfLevels;
					cam.GetComponent<MainSelectMode>().ChangeLevels(actual-1);
					touched= false;
				}
			}
		}
	}
}
