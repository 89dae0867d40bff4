/*
 * Pause button for the level scene, plus the pause menu it opens. While ControlGame.flagOnGame is
 * set and MainLevel.gameOver is 0, a completed tap toggles Time.timeScale between 0 and 1.
 * flagPausa makes OnGUI draw a menu with continue, restart, level select and options. Menu labels
 * come from the Idioma preference: 0 or a missing key gives Spanish, and any other value gives
 * English.
 */
using UnityEngine;

public class Pausa : MonoBehaviour {

	int idiom;//auxIdiom

	string menu;//optionsM, Menú
	string continuar;//optionsM, Continuar
	string restart;//optionsM, Reiniciar
	string selectLevel;//optionsM, Seleccionar nivel
	string options;//optionsM, Opciones

	public GameObject place;
	public Vector3 offset;
	Camera cam;
	bool touched;
	
	public GUISkin Skin;
	bool flagPausa;

	public AudioClip buttonSound;

	void Start () {

		if (PlayerPrefs.HasKey("Idioma"))
		{
			idiom = PlayerPrefs.GetInt("Idioma");
		}else{
			idiom = 0;
		}

		AsignWordsIdiom();

		cam = Camera.main;
		ButtonNormal();
		flagPausa = false;
	}
	void Update () {

		if(ControlGame.flagOnGame){
			if(Input.touchCount>0)
			{
				for(int i=0; i<Input.touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);
					
					if ( touch.phase == TouchPhase.Began )
					if( guiTexture.HitTest( touch.position ) && cam.GetComponent<MainLevel>().gameOver == 0)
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
					if( guiTexture.HitTest( touch.position ) && touched && cam.GetComponent<MainLevel>().gameOver == 0)
					{
						audio.Play();
						ButtonNormal();
						// The same button both pauses and resumes; a timeScale of 0 also freezes
						// Time.time and the timers built on it.
						if(!flagPausa){
							Time.timeScale = 0;
							flagPausa = true;
						}else{
							Time.timeScale = 1;
							flagPausa = false;
						}
						touched= false;
					}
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
	
	void ButtonNormal()
	{
		guiTexture.pixelInset = new Rect(0, 0, Screen.height/8, Screen.height/8);
		offset = new Vector3(-1.2f,-1.25f,0f);
		transform.position = cam.WorldToViewportPoint(place.transform.position + offset);
		guiTexture.color= new Vector4(0.5f,0.5f,0.5f,0.5f);
	}



	void OnGUI () {
		if(flagPausa && cam.GetComponent<MainLevel>().gameOver == 0){
			GUI.skin = Skin;

			Skin.box.fontSize = Screen.width/10;
			Skin.button.fontSize = Screen.width/16;


		    float areaAncho = 1f;
		    float areaAlto = 0.628f;



			// A full-width box 62.8% of the screen tall; on a 1000-pixel-high screen its top sits
			// at (1.08 - 0.628) / 2 * 1000 = 226 pixels.
			Rect areaV =  new Rect(Screen.width * ((1f-areaAncho)/2),Screen.height * (1.08f -areaAlto)/2,Screen.width * areaAncho, Screen.height * areaAlto);

		    GUI.Box(areaV , menu);
		           
		    // All buttons share an x of 22.5% of the width and a width of 60% of the box, stepping
		    // 12.5% of the screen height apart, from 32.5% down to 70%.
		    if(GUI.Button(new Rect( (Screen.width * 0.45f)/2, (Screen.height * 0.65f)/2,(areaV.width * 0.6f), (areaV.height * 0.15f) ),continuar))	{
            	audio.PlayOneShot(buttonSound);
				flagPausa = false;
				Time.timeScale = 1;
			}
		    if(GUI.Button(new Rect( (Screen.width * 0.45f)/2, (Screen.height * 0.9f)/2,(areaV.width * 0.6f), (areaV.height * 0.15f) ),restart))	{
            	audio.PlayOneShot(buttonSound);
				flagPausa = false;
				// Time.timeScale is global and survives scene loads, so each exit resets it to 1,
				// or the next scene would start frozen.
				Application.LoadLevel("MainLevel");
				Time.timeScale = 1;
			}
		    if(GUI.Button(new Rect( (Screen.width * 0.45f)/2, (Screen.height * 1.15f)/2,(areaV.width * 0.6f), (areaV.height * 0.15f) ),selectLevel))	{
            	audio.PlayOneShot(buttonSound);
				flagPausa = false;
				Application.LoadLevel("SelectLevels");
				Time.timeScale = 1;
			}
		    if(GUI.Button(new Rect( (Screen.width * 0.45f)/2, (Screen.height * 1.4f)/2,(areaV.width * 0.6f), (areaV.height * 0.15f) ),options))	{
            	audio.PlayOneShot(buttonSound);
				flagPausa = false;
				Application.LoadLevel("Config");
				Time.timeScale = 1;
			}
		}
	}


	void AsignWordsIdiom(){
		 
		if (idiom == 0)
		{
			menu = "Menú";
			continuar = "Continuar";
			restart = "Reiniciar";
			selectLevel = "Seleccionar nivel";
			options = "Opciones";
		}else{
			menu = "Menu";
			continuar = "Continue";
			restart = "Restart";
			selectLevel = "Select level";
			options = "Options";
		}
	}
}
