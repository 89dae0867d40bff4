/*
 * Drives an on-screen button that spawns bubble prefabs, both on a five-second timer and on demand
 * by tap or the Up arrow key. Each on-demand spawn costs play time: it lowers endTime on the main
 * camera's MainLevel and animates the restTime text as feedback. numberOfBubbles caps counted
 * spawns at eight, and every spawn resets lastBubble so the timer starts over. All spawning waits
 * while ControlGame.flagOnGame is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BubbleNextTexture : MonoBehaviour {

	public GameObject place;
	public Vector3 offset;
	public float freqBubbles;
	public float lastBubble;
	Camera cam;
	bool touched;
	public GameObject prefabBubble;
	GameObject bubble1;
	public int numberOfBubbles;
	/// <summary>
	/// Each spawned bubble gets this value appended to its name, and then it is incremented, giving
	/// bubbleN, bubbleN+1 and so on from its starting value.
	/// </summary>
	public int contador;

	public GUIText restTime;
	/// <summary>
	/// Id of the latest penalty animation; RestingTime compares it with its own id so an older
	/// animation stops once a newer one starts.
	/// </summary>
	int countRestTime;

	void Start () {
		cam = Camera.main;
		ButtonNormal();

		numberOfBubbles = 0;

		SetRestTime();

		freqBubbles = 5f;

		if(ControlGame.flagOnGame){
			CreateNewBubble();
			lastBubble = Time.time;
		}
	}
	void Update () {

		if(ControlGame.flagOnGame){

			// Timed spawn: with freqBubbles at 5 and lastBubble at 12, the next bubble appears
			// once Time.time passes 17.
			if(Time.time > (lastBubble + freqBubbles) && numberOfBubbles < 8){
				CreateNewBubble();
				numberOfBubbles ++;
				lastBubble = Time.time;
			}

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
					
					// A release on the button only counts if the press also began on it, and
					// timeScale 1 keeps it inert while paused.
					if ( touch.phase == TouchPhase.Ended )
					if( guiTexture.HitTest( touch.position ) && touched && Time.timeScale == 1)
					{
						ButtonNormal();
						// Taps are refused in the last ten seconds: with endTime 60 a tap works
						// only before Time.time 50, and RestTime then moves endTime to 57.
						if(numberOfBubbles < 8 && cam.GetComponent<MainLevel>().endTime - 10 > Time.time){
							audio.Play();
							CreateNewBubble();
							RestTime();
							lastBubble = Time.time;
							numberOfBubbles ++;
						}
						touched= false;
					}
				}
			}

			// The key path costs 8 seconds in all, 3 inside RestTime plus the 5 taken here.
			if(Input.GetKeyUp(KeyCode.UpArrow) && numberOfBubbles < 16 && numberOfBubbles < 8){
				RestTime();
				CreateNewBubble();
				lastBubble = Time.time;
				numberOfBubbles ++;
				cam.GetComponent<MainLevel>().endTime = cam.GetComponent<MainLevel>().endTime - 5;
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

	void CreateNewBubble(){
		bubble1 = Instantiate(prefabBubble,new Vector3(0f,-7.1f,-1f),Quaternion.Euler(0f,180f,17f))as GameObject;
		bubble1.name = "bubble" + contador;
		contador++;
	}

	void SetRestTime(){
		restTime.pixelOffset = new Vector2(Screen.width*0.28f, Screen.height*0.15f);
		restTime.fontSize= Screen.width/12;
		countRestTime = 0;
	}

	void RestTime(){
		restTime.enabled = true;
		countRestTime++;
		cam.GetComponent<MainLevel>().endTime = cam.GetComponent<MainLevel>().endTime - 3;
		StartCoroutine(RestingTime(Screen.height*0.15f, Screen.height*0.22f, 2f, restTime, countRestTime));
	}

	 /// <summary>
	 /// Raises the text from 15% to 22% of the screen height over duration seconds, then hides it.
	 /// </summary>
	 IEnumerator RestingTime(float from, float to, float duration, GUIText text, int count) {
		float y = from;
		float startTime = Time.time;
		while (Time.time - startTime < duration && countRestTime == count) {
			text.enabled = true;
			y = Mathf.Lerp(from, to, (Time.time - startTime)/duration);
			text.pixelOffset = new Vector2 (text.pixelOffset.x, y);
			yield return 0;
		}
		text.enabled = false;
	}

}
