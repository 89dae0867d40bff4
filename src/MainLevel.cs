/*
 * Runs one level of a bubble arithmetic game. It reads level, mode and language from PlayerPrefs.
 * It also reads a per-level record, the number of times this level was cleared, capped at 3. The
 * record sets how many targets must be matched, how long the timer runs and whether the target
 * number fades out. Setup runs once, in Start when the game is already on, or in Update after the
 * tutorial turns the flag on. After that Update ticks the countdown. NumberObjective checks each
 * dropped bubble against the target. The last match sets gameOver to 1 and a timeout sets it to 2;
 * OnGUI then shows a next-level or retry button, and the next-level button saves progress.
 */
using UnityEngine;
using System.Collections;

public class MainLevel : MonoBehaviour {

	//Checar Idioma
	private int idiom;
	private string timesup;
	private string nextLevel;
	private string levelSring;
	private int tempRecord;
	private string tempRecordKey;
	//Elementos que sirven para limitar el nivel y modo de jugar de cada nivel
	public int difficult;
	/// <summary>
	/// 0 to 3 fix one operator through SetModePlay; 4 lets SetTextures switch the operator during
	/// play.
	/// </summary>
	public int modePlay;
	public int level;
	private int MinTime;
	private int SecTime;
	public int endTime;
	public int XObject;
	/// <summary>
	/// Found by the name "BubbleNext" during setup; its numberOfBubbles drops by one on each
	/// correct match that is not the last.
	/// </summary>
	private GameObject ContadorBubble;

	public GUIText messageLevel;


	public GameObject tutorial;
	public Vector3 offsetTime = Vector3.up;
	public GUIText GuiTime;
	
	public Vector3 offsetNumbObject = Vector3.up;
	public GUIText NumberObjct;
	public GUIText NumberOpr;
	public GameObject Foza;
	
	public GameObject TimeBox;
	
	public GameObject numberBox;
	
	private Camera cam;
	
	//Elementos que sirven para limitar el nivel y modo de jugar de cada nivel
	public int OperatorSelect;
	//elementos que ayudan a seleccionar el numero correcto para la burbuja
	public GameObject BubbleSelected;
	public GameObject TextSelected;
	public GameObject GuiBubbleSelected;
	public bool flagSelectBubble;
	
	public GUITexture suma;
	public Texture sumaE;
	public Texture sumaD;
	
	public GUITexture resta;
	public Texture restaE;
	public Texture restaD;
	
	public GUITexture mult;
	public Texture multE;
	public Texture multD;
	
	public GUITexture div;
	public Texture divE;
	public Texture divD;
	
	public Texture neutral;
	
	/// <summary>
	/// 0 while playing, 1 after the last target is matched, 2 after the timer runs out; OnGUI picks
	/// its screen from this value.
	/// </summary>
	public int gameOver; 
	public GUISkin Skin;
	
	//flag para la 4ta generacion de numeros(primera burbuja escogida aleatoriamente)
	public bool firstBubbleFlag;
	//int para numero a dividir
	public int NumberADividir;
	
	//sonidos del juego
	public AudioClip fozaCorrect;
	public AudioClip fozaIncorrect;
	public AudioClip buttonSound;
	private GameObject prefabBubbleExplode;
	private GameObject explodeBubble;

	/// <summary>
	/// Guards the one-time setup so it runs exactly once, whichever of Start or Update reaches it
	/// first.
	/// </summary>
	bool inicializar = true;
	// Use this for initialization
	void Start () {
		prefabBubbleExplode = GameObject.Find("prefabBubbleExplodeFoza");
		//Elementos que sirven para limitar el nivel y modo de jugar de cada nivel
		level = PlayerPrefs.GetInt("LevelElected");
		gameOver = 0;
		modePlay = PlayerPrefs.GetInt("ModeElected");
		if(PlayerPrefs.HasKey("Idioma")){
			idiom = PlayerPrefs.GetInt("Idioma");
		}else{
			idiom = 0;
		}
		AsignWordsIdiom();

		// For mode 2, level 5 the key is "record[2,5]"; a missing key counts as 0, meaning never
		// cleared.
		tempRecordKey = "record["+modePlay+","+level+"]";
		if(PlayerPrefs.HasKey(tempRecordKey)){
			tempRecord = PlayerPrefs.GetInt(tempRecordKey);
		}else{
			tempRecord = 0;
		}
		cam = Camera.main;
		Time.timeScale = 1f;
		if(NumberObjct.font.name == "Lancon"){
			//para iphone, es importante que cargemos las letras desde scripts
			NumberObjct.fontSize = Screen.width/5;
			NumberObjct.transform.position = cam.WorldToViewportPoint(Foza.transform.position + offsetNumbObject);
		}
		// A first level never cleared opens the tutorial with play stopped, which defers setup to
		// Update.
		if(level == 1 && tempRecord == 0){
			ControlGame.StopGame();
			tutorial = GameObject.Find("Tutorial");
			tutorial.GetComponent<Tutorial>().ActiveTuto(1);
		}else{
			ControlGame.PlayGame();
		}
		if(ControlGame.flagOnGame){
			inicializar = false;
			firstBubbleFlag = false;
			// SetNumberOpr must run before SetTime, because CalculateTimeOfLevel parses the count
			// SetNumberOpr writes into NumberOpr.text.
			SetNumberOpr();
			SetTime();
			SetNewObectiveNumber();
			ContadorBubble = GameObject.Find("BubbleNext");
			SetModePlay(modePlay);
			SendMessageLevel();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(ControlGame.flagOnGame){
			if(inicializar){
				inicializar = false;
				firstBubbleFlag = false;
				SetNumberOpr();
				SetTime();
				SetNewObectiveNumber();
				ContadorBubble = GameObject.Find("BubbleNext");
				SetModePlay(modePlay);
				SendMessageLevel();
			}
			UpdateTime();
			CheckTime0();
		}
	}
	void FixedUpdate(){
	}
	private void SetTime(){
		// Level 5 with record 0 gives 3 targets, so 90 seconds: endTime is now plus 90 and the
		// label reads "1:30".
		endTime = Mathf.RoundToInt(Time.time) + CalculateTimeOfLevel();
		SecTime = (endTime - Mathf.RoundToInt(Time.time)) % 60;
		MinTime = Mathf.RoundToInt((endTime - Mathf.RoundToInt(Time.time)) / 60);
		
		if(SecTime < 10){
			GuiTime.text = MinTime.ToString() + ":0" + SecTime.ToString();	
		}
		else{
			GuiTime.text = MinTime.ToString() + ":" + SecTime.ToString();
		}
		if(NumberObjct.font.name == "Lancon"){
			offsetTime = new Vector3 (0,-0.2f,0);
			GuiTime.fontSize = Screen.width/9;
			GuiTime.transform.position = cam.WorldToViewportPoint(TimeBox.transform.position + offsetTime) ;
		}
	}
	//funciones del tiempo
	private int CalculateTimeOfLevel(){
		int result = 0;
		int temp;
		temp = int.Parse(NumberOpr.text);
		switch(tempRecord){
			case 0:
				result = 30* temp;
			break;
			case 1:
				result = 25* temp;
			break;
			case 2:
				result = 20* temp;
			break;
			case 3:
				result = 15* temp;
			break;
		}
		return result; 
	}
	private void UpdateTime(){
		// MinTime is recomputed only when the seconds are 10 or more; during 9 down to 0 the value
		// from the last such frame is still the same minute.
		SecTime = (endTime - Mathf.RoundToInt(Time.time)) % 60;
		if(SecTime < 10){
			GuiTime.text = MinTime.ToString() + ":0" + SecTime.ToString();	
		}
		else{
			MinTime = Mathf.RoundToInt((endTime - Mathf.RoundToInt(Time.time)) / 60);
			GuiTime.text = MinTime.ToString() + ":" + SecTime.ToString();
		}
		// Once 10 or fewer seconds remain, the timer alternates each second by parity: even
		// seconds show orange at width/8, odd seconds yellow at width/10.
		if(Mathf.RoundToInt(endTime - 11) < Mathf.RoundToInt(Time.time)){
			if(Mathf.RoundToInt(endTime - Time.time) % 2 == 0){
				GuiTime.color = ConvertColor(255,100,8,255);
				GuiTime.fontSize = Screen.width/8;
			}
			else{
				GuiTime.color = ConvertColor(255,255,0,255);
				GuiTime.fontSize = Screen.width/10;
			}
		}
	}
	private void CheckTime0(){
		// Zero or fewer seconds left freezes scaled time and raises the timeout screen.
		if(endTime - Mathf.RoundToInt(Time.time) <= 0){
			Time.timeScale = 0;
			gameOver = 2;
		}
	}
	private void SendMessageLevel(){
		messageLevel.text = levelSring + level.ToString();
		messageLevel.fontSize = Screen.width/6;
		messageLevel.pixelOffset = new Vector2(Screen.width * 0.5f, Screen.height * 0.7f);
		// The level caption fades from opaque to clear over 5 seconds.
		StartCoroutine(FadeAlpha(1,0,5,messageLevel));	
		if(messageLevel){
			if(messageLevel.color.a == 0){
				Destroy(messageLevel);
			}
		}
	}
	/// <summary>
	/// Each frame the alpha is set by Lerp on the elapsed fraction of duration, keeping the text's
	/// RGB; the loop ends once duration seconds have passed.
	/// </summary>
	private IEnumerator FadeAlpha(float from, float to,float duration, GUIText text){
		float alpha = text.color.a;
		float startTime = Time.time;
		while( Time.time - startTime < duration){
			alpha = Mathf.Lerp(from,to, (Time.time - startTime)/ duration);
			text.color = new Color(text.color.r,text.color.g,text.color.b,alpha);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Same fade, but it also stops as soon as the remaining-target count text changes, which
	/// happens on each correct match.
	/// </summary>
	private IEnumerator FadeNumberObjective(float from, float to,float duration, GUIText text){
		float alpha = text.color.a;
		float startTime = Time.time;
		int tempNumber = int.Parse(NumberOpr.text);
		while( Time.time - startTime < duration && tempNumber == int.Parse(NumberOpr.text)){
			alpha = Mathf.Lerp(from,to, (Time.time - startTime)/ duration);
			text.color = new Color(text.color.r,text.color.g,text.color.b,alpha);
			yield return 0;
		}
	}
	// funcion de objetivos 
	private void SetNewObectiveNumber(){
		// From record 2 on, the target is made fully opaque first, so the fade started in
		// NewNumber begins visible.
		if(tempRecord >= 2){
			NumberObjct.color = new Color(
				NumberObjct.color.r,NumberObjct.color.g,NumberObjct.color.b,1
			);
		}
		NewNumber();
		NumberObjct.text = XObject.ToString();				
	}
	private void NewNumber(){
		int max;
		int min;
		
		switch(modePlay){
			//suma x objeto
			case 0:
				// Levels 1 and 2 use the level as the target. Level 5 gives max 6 (even) and min
				// 4, so 4 or 5. Level 6 gives max 7 (odd) and min 5, so 5 or 6, since the integer
				// Random.Range excludes max.
				if(level < 3){
					XObject = level;
				}else{
					max = level + 1;
					if(max % 2 == 0){
						min = (max)/2 + 1;
					}else{
						min = (max)/2 + 2;
					}
					XObject = Random.Range(min,max);
				}
			break;
			
			// resta x objeto
			case 1:
				if(level < 3){
					if(level == 1){
						XObject = 1;
					}else{
						min = 0;
						XObject = min;
					}
				}
				else{
					// Level 7 gives max 5, so a target from 0 to 4; from level 20 on the range is
					// 0 to 10.
					if(level < 20){
						max = (level + 1)/2+1;
					}
					else{
						max = 11;
					}
					min = 0;
					XObject = Random.Range(min, max);
				}
			break;
			
			//multiplicacion
			case 2:
				if(level < 3){
					if(level == 1){
						XObject = 1;
					}else{
						XObject = 4;
					}
				}
				else{
					if(level < 20){
						max = (level + 1)/2+1;
					}
					else{
						max = 11;
					}
					min = 2;
					// The target is the product of two factors. At level 7 they are 2 to 4 and 1
					// or 2, giving 2 to 8. At level 25 they are 2 to 10 and 3 or 4.
					XObject = Random.Range(min, max)*Random.Range(1+level/10,level/10+3);
				}
			break;
			// division de objetos
			case 3:
			if(level < 3){
				XObject = 1;
			}else{
				if(level < 20){
					max = (level + 1)/2+1;
				}
				else{
					max = 11;
				}
				// Level 9 gives max 6, so a target from 1 to 5.
				min = 1;
				
				firstBubbleFlag = true;
				XObject = Random.Range(min, max);				
			}
			break;
			// From level 3 on, any target from 0 to level is possible.
			case 4:
				if(level < 3){
					XObject = level;
				}else{
					max = level + 1;
					min = 0;
					XObject = Random.Range(min,max);
				}
			break;			
		}
		
		// From record 2 on, the new target fades out over 10 seconds.
		if(tempRecord >= 2){
			StartCoroutine(FadeNumberObjective(1,0,10, NumberObjct));
		}
	}
	//funcion de Nuero de operadores
	private void SetNumberOpr(){
		NumberOpr.fontSize = Screen.width/8;
		NumberOpr.transform.position = cam.WorldToViewportPoint(numberBox.transform.position + new Vector3 (0,-0.2f,0));
		switch(tempRecord){
			case 0:
					// Each case computes round(p·log2(level+1)), with p equal to 1, 1.5, 2 or 2.5
					// by record. Level 3 gives 2 targets at record 0 and 5 at record 3; level 1 at
					// record 0 gives 1.
					NumberOpr.text = Mathf.Round(Mathf.Log(Mathf.Pow(level + 1, 1f))/Mathf.Log(2) ).ToString();	
			break;
			case 1:
					NumberOpr.text = Mathf.Round(Mathf.Log(Mathf.Pow(level + 1, 1.5f))/Mathf.Log(2) ).ToString();	

			break;
			case 2:
					NumberOpr.text = Mathf.Round(Mathf.Log(Mathf.Pow(level + 1, 2f))/Mathf.Log(2) ).ToString();		
			break;

			case 3:
					NumberOpr.text = Mathf.Round(Mathf.Log(Mathf.Pow(level + 1, 2.5f))/Mathf.Log(2) ).ToString();		
			break;

		}
	}
	/// <summary>
	/// Lights the fixed operator's icon from modePlay and sets the others to neutral; in mode 4 it
	/// leaves the icons to SetTextures.
	/// </summary>
	public void SetModePlay(int oper){
			if(modePlay != 4){
				switch(modePlay){
					case 0:
						suma.texture = sumaE;
						resta.texture = neutral;
						mult.texture = neutral;
						div.texture = neutral;
						OperatorSelect = modePlay;
						break;
					case 1:
						suma.texture = neutral;
						resta.texture = restaE;
						mult.texture = neutral;
						div.texture = neutral;
						OperatorSelect = modePlay;
						break;
					case 2:
						suma.texture = neutral;
						resta.texture = neutral;
						mult.texture = multE;
						div.texture = neutral;
						OperatorSelect = modePlay;
						break;
					case 3:
						suma.texture = neutral;
						resta.texture = neutral;
						mult.texture = neutral;
						div.texture = divE;
						OperatorSelect = modePlay;
						break;					
				}
			}
		}
		/// <summary>
		/// Only in mode 4: the chosen operator gets its E texture, the other three their D texture,
		/// and OperatorSelect records the choice.
		/// </summary>
		public void SetTextures(int oper){
		if(modePlay == 4){
		
			switch(oper){
				case 0:
					suma.texture = sumaE;
					resta.texture = restaD;
					mult.texture = multD;
					div.texture = divD;
					OperatorSelect = oper;
					break;
				case 1:
					suma.texture = sumaD;
					resta.texture = restaE;
					mult.texture = multD;
					div.texture = divD;
					OperatorSelect = oper;
					break;
				case 2:
					suma.texture = sumaD;
					resta.texture = restaD;
					mult.texture = multE;
					div.texture = divD;
					OperatorSelect = oper;
					break;
				case 3:
					suma.texture = sumaD;
					resta.texture = restaD;
					mult.texture = multD;
					div.texture = divE;
					OperatorSelect = oper;
					break;				
			}
		}
	}
	public void NumberObjective(){//funciones de objetivos
		// Checks only when the selected bubble has no children. It compares the integer texts of
		// the target and the selected label; a mismatch only plays the wrong sound and leaves the
		// bubble in place.
		if(BubbleSelected.transform.childCount == 0){
			if(int.Parse(NumberObjct.guiText.text) == int.Parse(TextSelected.guiText.text)){
				audio.PlayOneShot(fozaCorrect);
				
				// el valor constante de -5 z de la burbuja se debe a el error de face
				explodeBubble = Instantiate(prefabBubbleExplode,new Vector3(Foza.transform.position.x,Foza.transform.position.y,-5),Quaternion.identity) as GameObject;
				explodeBubble.particleEmitter.emit = true;
				ParticleAnimator tempAnim = explodeBubble.GetComponent("ParticleAnimator") as ParticleAnimator;
				// Autodestruct removes the explosion object once its particles have finished.
				tempAnim.autodestruct = true;
			// While more than one target remains, the count drops by one, a new target is drawn
			// and the matched bubble's objects are destroyed. The last match sets the count to 0,
			// freezes time and raises the win screen.
			if(int.Parse(NumberOpr.text) > 1){
				NumberOpr.text = (int.Parse(NumberOpr.text) - 1).ToString();
				NewNumber();
				NumberObjct.text = XObject.ToString();
				Destroy(BubbleSelected);
				Destroy(TextSelected);
				Destroy(GuiBubbleSelected);
				ContadorBubble.GetComponent<BubbleNextTexture>().numberOfBubbles--;
			}
			else{
				Destroy(BubbleSelected);
				Destroy(TextSelected);
				Destroy(GuiBubbleSelected);
				NumberOpr.text = "0";
				Time.timeScale = 0;
				gameOver = 1;
			}
		}else{		
			audio.PlayOneShot(fozaIncorrect);
		}
		}	
	}


	void OnGUI(){
		//manejador de victoria y pantalla de victoria
		switch(gameOver){
			case 1:				
				GUI.skin = Skin;
				Skin.box.fontSize = Screen.width/10;
				Skin.button.fontSize = Screen.width/16;
				Rect button = new Rect(Screen.width*0.25f,Screen.height*0.5f,Screen.width*0.5f,Screen.height*0.1f);
				int maxLevel;
				string maxLevelKey;
				int levelElected = PlayerPrefs.GetInt("LevelElected");
				
				// timeScale is global and survives scene loads, so it is restored to 1 before
				// loading. Clearing level 4 in mode 0 at record 1 raises maxLevel[0] to at least
				// 4, stores record[0,4]=2 and sets LevelElected to 5. It then reloads MainLevel,
				// or goes to SelectLevels after level 99.
				if(GUI.Button(button,nextLevel)){
					audio.PlayOneShot(buttonSound);
					Time.timeScale = 1;
					maxLevelKey = "maxLevel["+modePlay+"]";
					if(PlayerPrefs.HasKey(maxLevelKey)){
						maxLevel = PlayerPrefs.GetInt(maxLevelKey);
					}else{
						maxLevel = 0;
					}
					if(level > maxLevel){
						PlayerPrefs.SetInt(maxLevelKey,level);
					}
					if(tempRecord < 3){
						PlayerPrefs.SetInt(tempRecordKey,tempRecord + 1);
					}
					if(levelElected < 99){
						PlayerPrefs.SetInt("LevelElected",levelElected+1);
						PlayerPrefs.Save();
						Application.LoadLevel("MainLevel");
					}else{
						PlayerPrefs.Save();
						Application.LoadLevel("SelectLevels");
					}
					
				}
			break;
			case 2:
				GUI.skin = Skin;
				Skin.box.fontSize = Screen.width/10;
				Skin.button.fontSize = Screen.width/16;
				button = new Rect(Screen.width*0.25f,Screen.height*0.5f,Screen.width*0.5f,Screen.height*0.1f);
				// Retry reloads the same scene with LevelElected and the record unchanged, so the
				// difficulty is the same.
				if(GUI.Button(button,timesup)){
					audio.PlayOneShot(buttonSound);
					Time.timeScale = 1;
					Application.LoadLevel("MainLevel");
				}
			break;
		}
	}
	/// <summary>
	/// Scales 0 to 255 channel values to Unity's 0 to 1 range; for example 255,100,8 becomes 1,
	/// about 0.39 and about 0.03.
	/// </summary>
	Color ConvertColor(int r,int g,int b,int a){
		return new Color(r/255f,g/255f,b/255f,a/255f);
	}
	/// <summary>
	/// idiom 0 gives the Spanish texts and any other value the English ones.
	/// </summary>
	void AsignWordsIdiom(){
		if(idiom == 0){
			levelSring = "Nivel ";
			nextLevel = "Siguiente nivel";
			timesup = "¡tiempo! \n ¿Reintentar?";
		}else{
			levelSring = "Level ";
			nextLevel = "Next level";
			timesup = "time's up! \n Retry?";
		}
	}
}
