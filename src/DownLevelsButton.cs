using UnityEngine;

/// <summary>
/// Scrolls the level list forward by one view through MainSelectMode.ChangeLevels(actual+1).
/// </summary>
public class DownLevelsButton : MonoBehaviour {

	public Texture downNor;
	public Texture downAct;

	//Variable para saber si fue tocado el botón
	public bool touched;

	Camera cam;

	void Start () {
		cam = Camera.main;
		guiTexture.pixelInset = new Rect(Screen.width*0.35f, Screen.height*0.02f, Screen.height*10/100, Screen.height*0.1f);
		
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
					guiTexture.texture = downAct;//Se aclara el Boton
					touched = true;
				}
				
				if ( touch.phase == TouchPhase.Moved ||  touch.phase == TouchPhase.Ended )
				if( !guiTexture.HitTest( touch.position ) )
				{
					guiTexture.texture = downNor;//Se oscurece el Boton
					touched= false;
				}
				
				if( touch.phase == TouchPhase.Ended )
				if( guiTexture.HitTest( touch.position ) && touched && guiTexture.enabled)
				{
					audio.Play();
					guiTexture.texture = downNor;//Se oscurece el Boton
					int actual= cam.GetComponent<MainSelectMode>().actualViewOfLevels;
					cam.GetComponent<MainSelectMode>().ChangeLevels(actual+1);
					touched= false;
				}
			}
		}
	}
}
