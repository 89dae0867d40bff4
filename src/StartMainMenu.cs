/*
 * Spawns the menu prefab at the origin. Once the loading flag clears, it enables every BubbleTouch
 * under the menu and disables itself so this happens only once.
 */
using UnityEngine;

public class StartMainMenu : MonoBehaviour {
	
	public GameObject prefabMenu;
	private GameObject menu;
	// Use this for initialization
	void Start () {
		menu = Instantiate(prefabMenu,Vector3.zero,Quaternion.identity) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(!LoadingGUI.loading){
			StartMenu();
			gameObject.GetComponent<StartMainMenu>().enabled = false;
		}
	}

	public void StartMenu(){
		// Assumes Start has already created the menu.
		BubbleTouch[] bubblesTouch = menu.GetComponentsInChildren<BubbleTouch>();
		foreach (BubbleTouch bubTouch in bubblesTouch){
			bubTouch.enabled = true;
		}

	}
}
