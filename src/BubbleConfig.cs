/*
 * Loads the Config scene one second after a touch begins on this object's collider, but only while
 * the exit prompt on the object named BubbleExit is closed.
 */
using UnityEngine;
using System.Collections;

public class BubbleConfig : MonoBehaviour {
	GameObject BubbleExit;
	// Use this for initialization
	void Start () {
		BubbleExit = GameObject.Find("BubbleExit");
	}
	
	void Update() {
		//Touch code
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch (0).position);
				RaycastHit hit;
				// flagExit is read at touch time, so taps made while the exit prompt is showing
				// are ignored.
				if (collider.Raycast (ray, out hit, 1000.0F) && !BubbleExit.GetComponent<BubbleExit>().flagExit){
					StartCoroutine(WaitForFunction());
				}
			}
		}
	}

	// Loding Config scene
	IEnumerator WaitForFunction() {
		yield return new WaitForSeconds(1);
		Application.LoadLevel("Config");
	}
}
