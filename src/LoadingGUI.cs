/*
 * Shows a full-screen texture that survives scene loads for 200 frames. It then clears the static
 * loading flag, starts the main menu through the camera's StartMainMenu and destroys itself.
 */
using UnityEngine;

public class LoadingGUI : MonoBehaviour {

	public static bool loading;
	private int maxFrames = 200;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject);
		loading = true;
		guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.isLoadingLevel){
			Debug.Log("Loading...");
		}else{
			Debug.Log("Finished");
		}
		if(maxFrames > 0){
			maxFrames--;
		}else{
			loading = false;
			GameObject.Find("Main Camera").GetComponent<StartMainMenu>().StartMenu();
			Destroy(gameObject);
		}
	}
}
