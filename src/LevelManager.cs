using UnityEngine;

/// <summary>
/// Loads scenes by name; the name must match a scene in the build settings.
/// </summary>
public class LevelManager {

	public static void Load(string name){
		Application.LoadLevel(name);
	}
}
