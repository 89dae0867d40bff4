/*
 * Shows a translated tutorial overlay and ends it when the player clicks or taps this object's
 * collider, then calls ControlGame.PlayGame(). Update accepts a skip only three seconds after
 * activation, by way of waitForSkip.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

	public GUIStyle style;
	public GameObject backGround;
	
	private string textLabel;
	private bool flagTutorial;
	private bool touched;
	private bool flagSkip;
	private bool flagWait;
	
	void Start () {
		flagSkip=false;
	}
	
	void Update () {
		if(flagTutorial){
			if(!flagWait){
				// flagWait limits the coroutine to one start. QuitTutorial resets neither it nor
				// flagSkip, so a later activation can be skipped with no delay.
				flagWait = true;
				StartCoroutine(waitForSkip());
			}
			if(flagSkip){
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
    			if (Input.GetMouseButtonDown(0))
		        if (collider.Raycast(ray, out hit, 1000f)){          
					QuitTutorial();            
				}
			}
			if(Input.touchCount>0 && flagSkip){
				// Only the first touch counts, and it must begin and end on the collider, unlike
				// the mouse path, which quits on the press itself.
				Touch thisTouch = Input.GetTouch(0);
				Ray ray = Camera.main.ScreenPointToRay(thisTouch.position);
    			RaycastHit hit;
				if((thisTouch.phase == TouchPhase.Began) && collider.Raycast(ray, out hit, 1000f)){ 	
					touched=true;}
				
				if((thisTouch.phase == TouchPhase.Moved)||(thisTouch.phase == TouchPhase.Ended))
		        if (!collider.Raycast(ray, out hit, 1000f)){   
					touched = false;}
				
				if((thisTouch.phase == TouchPhase.Ended) && collider.Raycast(ray, out hit, 1000f) && touched){    
					QuitTutorial();            
				}		
			}
		}
	}
	
	public void ActiveTuto(int tutorialNumber){
		flagTutorial = true;
		backGround.SetActive(true);
		renderer.enabled = true;
		
		// Only number 1 sets text; any other value keeps the previous label.
		switch (tutorialNumber){
			case 1:	
				textLabel = Language.traductor("Tutorial");
				break;
		}		
	}
	
	void QuitTutorial(){
		flagTutorial=false;
		backGround.SetActive(false);
		renderer.enabled = false;
		ControlGame.PlayGame();
	}
	IEnumerator waitForSkip() {
		yield return new WaitForSeconds(3);
		flagSkip = true;
	}		
	
	void OnGUI() {		
				
		style.fontSize = Screen.width / 9;		
		
		if(flagTutorial){
			GUI.Label (new Rect(Screen.width * 0.3f, Screen.height * 0.25f, 300, 300), textLabel, style);
		}
		
	}	
	
}
