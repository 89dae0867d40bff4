using UnityEngine;

public class LevelManagerTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("TestLoad",1f);
	}

	/// <summary>
	/// Scene name must match a scene in the build settings.
	/// </summary>
	void TestLoad(){
		LevelManager.Load("MainMenu");
	}
}
