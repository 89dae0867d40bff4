/*
 * Loads the SelectLevels scene one second after a touch begins on this object's collider, unless
 * the exit prompt on the BubbleExit object is open.
 */
using UnityEngine;
using System.Collections;

public class BubbleStart : MonoBehaviour {
	GameObject BubbleExit;
	// Use this for initialization
	void Start () {
		// If no object with this name exists, this stays null and the check in Update fails.
		BubbleExit = GameObject.Find("BubbleExit");
	}
	
	void Update () {
		//Touch code
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch (0).position);
				RaycastHit hit;
				if (collider.Raycast (ray, out hit, 1000.0F) && !BubbleExit.GetComponent<BubbleExit>().flagExit){
					StartCoroutine(WaitForFunction());
				}
			}
		}
	}
	//Loding SelectLevel
	IEnumerator WaitForFunction() {
		yield return new WaitForSeconds(1);
		Application.LoadLevel("SelectLevels");
	}
}
