/*
 * Every frame shows screen area, width, height and a font size of width/10.
 */
using UnityEngine;

public class Resolutionandfont : MonoBehaviour {
	void Start () {}
	void Update () {
		guiText.fontSize = Screen.width / 10;
		guiText.text = (Screen.width * Screen.height) + "\nScreen.width: " + Screen.width + "\nScreen.height: " + Screen.height + "\n" + guiText.fontSize;
	}
}
