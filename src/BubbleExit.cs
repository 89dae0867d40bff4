using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the quit prompt, or the rate prompt first while the stored "Rate" counter is above zero.
/// </summary>
public class BubbleExit : MonoBehaviour {
	public bool flagExit;	//Flag to exit the game
	public GUISkin Skin;	//GUI skin for its respective scene
	public AudioClip soundButton; //Sound of button
	/// <summary>
	/// Starts at 3; "No, thanks" lowers the stored value by one, so the rate prompt stops after
	/// three refusals; 0 means never ask again.
	/// </summary>
	int rate;	//Flag to if user rate MateBurbujas
	/// <summary>
	/// 0 is Spanish, 1 is English; this script reads but never stores the choice.
	/// </summary>
	int idiom;	//To know what language is in the game
	string message, yes, no, rateUs, remember, nothanks;	//Strings to translate

	void Start () {
		#region Get Idiom
		if(PlayerPrefs.HasKey("Idioma")){
			idiom = PlayerPrefs.GetInt("Idioma");
		}else{
			if(Application.systemLanguage.ToString() == "Spanish"){
				idiom = 0;
			}else{
				idiom = 1;
			}
		}
		#endregion
		#region Get rate
		if(PlayerPrefs.HasKey("Rate")){
			rate = PlayerPrefs.GetInt("Rate");
		}else{
			// First run: store 3 so the rate prompt can be shown up to three times.
			PlayerPrefs.SetInt("Rate", 3);
			rate = 3;
		}
		#endregion
		AsignWordsIdiom();	//Assing languge
	}
	
	void Update() {
		//Touch code
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch (0).position);
				RaycastHit hit;
				if (collider.Raycast (ray, out hit, 1000.0F)) {
					StartCoroutine(WaitForFunction());
				}
			}
		}
		//If Android user press back button
		if(Input.GetKeyDown(KeyCode.Escape))
			flagExit = true;
	}
	//To show the Exit screen
	IEnumerator WaitForFunction() {
		yield return new WaitForSeconds(1);
		flagExit = true;
	}
	//Show Exit screen
	void OnGUI () {
		#region Adapt Exit squere
		// Font sizes follow screen width, e.g. 720 px wide gives box 42 and button 40.
		Skin.box.fontSize = Screen.width/17;
		Skin.button.fontSize = Screen.width/18;
		#endregion
		//Asing Skin for its respective scene
		GUI.skin = Skin;
		//Show question to exit
		if (flagExit && rate == 0){
			#region Adapt exit squere
			float x = 0.5f, y =0.2f;
			// Centres a box half the screen wide and a fifth high: on 720x1280 it is 360x256 at
			// (180, 512).
			Rect aviso = new Rect(Screen.width*(1-x)/2, Screen.height*(1-y)/2, Screen.width*x, Screen.height*y);
			#endregion
			GUI.Box(aviso, message);
			#region Adapt parameters buttons
			// Buttons are placed from the box origin, so they scale with the screen.
			if (GUI.Button(new Rect(aviso.x+aviso.x/4, aviso.y+aviso.y/4, aviso.width/3, aviso.height/3), no)) {
				//Sound effect
				audio.PlayOneShot(soundButton);
				flagExit = false;
			}
			if (GUI.Button(new Rect(aviso.x+aviso.x*1.1f, aviso.y+aviso.y/4, aviso.width/3, aviso.height/3), yes)) {
				//Sound effect
				audio.PlayOneShot(soundButton);
				Application.Quit(); 
			}
			#endregion
		}
		// Checked after the quit block; once any rate button sets rate to 0, the next OnGUI shows
		// the plain quit prompt instead.
		if (flagExit && rate > 0){
			#region Adapt exit squere
			float x = 0.8f, y =0.5f;
			Rect aviso = new Rect(Screen.width*(1-x)/2, Screen.height*(1-y)/2, Screen.width*x, Screen.height*y);
			#endregion
			GUI.Box(aviso, rateUs);
			#region Adapt parameters buttons
			if (GUI.Button(new Rect(Screen.width*0.15f, Screen.height*0.4f, Screen.width*0.7f, Screen.height*0.1f), yes)) {
				Application.OpenURL("market://details?id=mx.JalleTra.MateBurbujas");
				rate = 0;
				PlayerPrefs.SetInt("Rate", 0);
			}
			if (GUI.Button(new Rect(Screen.width*0.15f, Screen.height*0.51f, Screen.width*0.7f, Screen.height*0.1f), remember)) {
				// Only the in-memory value is cleared, so the prompt returns next time the scene
				// starts.
				rate = 0;
			}
			if (GUI.Button(new Rect(Screen.width*0.15f, Screen.height*0.64f, Screen.width*0.7f, Screen.height*0.1f), nothanks)) {
				// Stored value drops by one while this session falls straight through to the quit
				// prompt.
				PlayerPrefs.SetInt("Rate", rate-1);
				rate = 0;
			}
			#endregion
		}
	}
		
	//Asing languge
	void AsignWordsIdiom(){
		if (idiom == 0){
			message="¿Salir?";
			yes="Sí";
			no="No  ";
			rateUs="Porfavor califica \nMate Burbujas";
			remember = "Recordarme más tarde";
			nothanks = "No, gracias";
		}else {
			message="Exit?";
			yes="Yes";
			no="No  ";
			rateUs="Please rate Mate Burbujas";
			remember = "Ask me later";
			nothanks = "No, thanks";
		}
	}
}
