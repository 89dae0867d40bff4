using UnityEngine;


/// <summary>
/// Touch target that picks the objective while MainLevel.flagSelectBubble is set; the flag is
/// cleared so one touch selects only once.
/// </summary>
public class Foza: MonoBehaviour{

	public GameObject place;
	public Vector3 offset;
	
	Camera cam;
	
	void Start()
	{
		cam = Camera.main;
		
		guiTexture.pixelInset = new Rect(0, 0, Screen.height/6f, Screen.height/6f); //Se ajusta el tamaño en node
		transform.position = cam.WorldToViewportPoint(place.transform.position + offset); //Se coloca el Boton

		// The object named "Extra" gets a larger inset shifted left and ignores the offset.
		if(gameObject.transform.name == "Extra"){
			guiTexture.pixelInset = new Rect(0 - Screen.height/65f, 0, Screen.height/5f, Screen.height/5f); //Se ajusta el tamaño en node
			transform.position = cam.WorldToViewportPoint(place.transform.position); //Se coloca el Boton
		}
	}
	void Update()
	{
		if(Input.touchCount>0)
		{
			for(int i=0; i<Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				
				if( touch.phase == TouchPhase.Ended )
				if( guiTexture.HitTest( touch.position ) && cam.GetComponent<MainLevel>().flagSelectBubble)
				{	
					cam.GetComponent<MainLevel>().NumberObjective();
					cam.GetComponent<MainLevel>().flagSelectBubble = false; 
				}
			}
		}
	}
}
