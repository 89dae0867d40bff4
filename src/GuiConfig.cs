/*
 * Draws an options screen with immediate-mode GUI: three buttons open the language, reset or
 * credits panel, and each click plays a sound. The language is read once from the PlayerPrefs key
 * "Idioma" and turned into display strings. Accepting a new language saves it and reloads the
 * "Config" scene, so Start runs again and every label switches. Reset erases all stored
 * preferences but writes the current language back. Every size and position is a fraction of the
 * screen width or height, recomputed on each OnGUI pass.
 */
using UnityEngine;

public class GuiConfig : MonoBehaviour {
	public GUISkin skin;
	public AudioClip soundButton;
	//ventanas que controlan el funcionamiento del cuadro
	bool boxLanguage;
	bool boxReset;
	bool boxCredits;
	bool selectLanguage;

	//int que controla el idioma
	private int idiom;
	private int idiomTemp;

	//string que usamos
	string options;
	string language;
	string reset;
	string languages;
	string resetSure;
	string credits;
	string spanish;
	string english;
	string cancel;
	string accept;
	string music;
	string idiomSelect;
	Rect tempBox;

	// Use this for initialization
	void Start () {
		// A missing key falls back to 0, so a first run shows Spanish.
		if(PlayerPrefs.HasKey("Idioma")){
			idiom = PlayerPrefs.GetInt("Idioma");
		}else{
			idiom = 0;
		}
		AsignWordsIdiom();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI(){
		// One skin object serves labels, boxes and buttons, so its fonts are set before each
		// GUI.skin assignment. On a 960-pixel-wide screen the title is 80 px, box text 53 px and
		// buttons 48 px.
		skin.label.fontStyle = FontStyle.Bold;
		skin.label.fontSize = Screen.width/12;
		
		skin.box.fontStyle = FontStyle.Normal;
		skin.box.fontSize = Screen.width/18;
		GUI.skin = skin;
		GUI.Label(new Rect(Screen.width*0.06f,Screen.height*0.04f,Screen.width*0.5f,Screen.width*0.2f),options);
		
		skin.button.fontStyle = FontStyle.Normal;
		skin.button.fontSize = Screen.width/20;
		GUI.skin = skin;
		if( GUI.Button(new Rect(Screen.width*0.08f,Screen.height*0.20f,Screen.width*0.3f,Screen.height*0.1f),language))
		{
			audio.PlayOneShot(soundButton);
			boxLanguage = true;
			//if box reset is active disable
			if(boxReset){
				boxReset = false;
			}
			if(boxCredits){
				boxCredits = false;
			}
		}
		if( GUI.Button(new Rect(Screen.width*0.08f,Screen.height*0.35f,Screen.width*0.3f,Screen.height*0.1f),reset))
		{
			audio.PlayOneShot(soundButton);
			boxReset = true;
			if(boxLanguage){
				boxLanguage = false;
			}
			if(boxCredits){
				boxCredits = false;
			}
		}
		if( GUI.Button(new Rect(Screen.width*0.08f,Screen.height*0.50f,Screen.width*0.3f,Screen.height*0.1f),credits))
		{
			audio.PlayOneShot(soundButton);
			boxCredits = true;
			if(boxReset){
				boxReset = false;
			}
			if(boxLanguage){
				boxLanguage = false;
			}
		}
		if(boxLanguage){
			tempBox = new Rect(Screen.width*0.27f,Screen.height*0.15f,Screen.width*0.57f,Screen.width*0.8f);
			GUI.Box(tempBox,languages);
			if(GUI.Button (new Rect(Screen.width*0.4f,Screen.height*0.25f,Screen.width*0.3f,Screen.height*0.1f),spanish)){
				audio.PlayOneShot(soundButton);
				// Picking either language only stores it in idiomTemp and reveals the cancel and
				// accept buttons; nothing is saved yet.
				selectLanguage = true;
				idiomTemp = 0;
			}
			if(GUI.Button (new Rect(Screen.width*0.4f,Screen.height*0.37f,Screen.width*0.3f,Screen.height*0.1f),english)){
				audio.PlayOneShot(soundButton);
				selectLanguage = true;
				idiomTemp = 1;
			}
			if(selectLanguage){
				if(GUI.Button (new Rect(Screen.width*0.32f,Screen.height*0.49f,Screen.width*0.23f,Screen.height*0.1f),cancel)){
					audio.PlayOneShot(soundButton);
					selectLanguage = false;
					// Cancel closes the panel without touching PlayerPrefs, so the stored language
					// stays as it was.
					boxLanguage = false;
				}
				if(GUI.Button (new Rect(Screen.width*0.58f,Screen.height*0.49f,Screen.width*0.23f,Screen.height*0.1f),accept)){
						audio.PlayOneShot(soundButton);
						// Reloading the scene rebuilds this component, so Start reads the value
						// just saved and AsignWordsIdiom refills every string.
						PlayerPrefs.SetInt("Idioma",idiomTemp);
						Application.LoadLevel("Config");
				}
			}
		}
		// The current language name sits where the language panel is drawn, so it is shown only
		// while that panel is closed.
		if(!boxLanguage){
			skin.label.fontStyle = FontStyle.Normal;
			skin.label.fontSize = Screen.width/20;
			GUI.skin = skin;
			GUI.Label(new Rect(Screen.width*0.45f,Screen.height*0.23f,Screen.width*0.3f,Screen.width*0.1f),idiomSelect);
		}
		if(boxReset){
			tempBox = new Rect(Screen.width*0.15f,Screen.height*0.3f,Screen.width*0.7f,Screen.width*0.35f);
			GUI.Box(tempBox,resetSure);
			if(GUI.Button (new Rect(Screen.width*0.26f,Screen.height*0.40f,Screen.width*0.23f,Screen.height*0.1f),cancel)){
				audio.PlayOneShot(soundButton);
				boxReset = false;

			}
			if(GUI.Button (new Rect(Screen.width*0.52f,Screen.height*0.40f,Screen.width*0.23f,Screen.height*0.1f),accept)){
				audio.PlayOneShot(soundButton);
				// DeleteAll removes every stored key, including the language and the level
				// progress MainLevel keeps, so the current idiom is written straight back.
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetInt("Idioma",idiom);
				boxReset = false;
			}
		}
		if(boxCredits){
			tempBox = new Rect(Screen.width*0.05f,Screen.height*0.3f,Screen.width*0.9f,Screen.width*0.6f);
			// The credits panel reuses the credits button text as its title.
			GUI.Box(tempBox,credits);
			GUI.Label(new Rect(Screen.width*0.16f,Screen.height*0.38f,Screen.width*1.0f,Screen.width*0.5f),"Carla Nieto Vidal");
			GUI.Label(new Rect(Screen.width*0.43f,Screen.height*0.45f,Screen.width*1.0f,Screen.width*0.5f),music);
			GUI.Label(new Rect(Screen.width*0.16f,Screen.height*0.50f,Screen.width*1.0f,Screen.width*0.5f),"\t\t\t\t\tBlueChill -\nSample Music Artist\n \t\t\tmusic.example");
		}
	}
	bool checkAllBoxes(){
		bool flag = false;
		if(!boxLanguage && !boxReset && !boxCredits){
			flag = true;
		}
		return flag;
	}
	/// <summary>
	/// Fills every display string in one pass; it must run after idiom is set and before the first
	/// OnGUI.
	/// </summary>
	void AsignWordsIdiom(){
		if(idiom == 0){
			options = "Opciones: ";
			language = "Idioma: ";
			reset = "Reiniciar ";
			credits = "Créditos";
			resetSure = "Se borrará el avance\n de la partida";
			languages = "Idiomas:";
			spanish = "Español";
			english = "Inglés";
			cancel = "cancelar";
			accept = "aceptar";
			music = "Música";
			idiomSelect = "Español";
		}else{
			options = "Options: ";
			language = "Language: ";
			reset = "Reset ";
			credits = "Credits";
			resetSure = "It will delete\n the game advance";
			languages = "Languages:";
			spanish = "Spanish";
			english = "English";
			cancel = "cancel";
			accept = "okay";
			music = "Music";
			idiomSelect = "English";
		}
	}
}
