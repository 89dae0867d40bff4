/*
 * Holds one static flag, shared by every script, that tells the others whether gameplay should run
 * or stay paused.
 */
using UnityEngine;

public class ControlGame : MonoBehaviour {
	
	public static bool flagOnGame;

	public static void PlayGame(){
		flagOnGame = true;
	}
	public static void StopGame(){
		flagOnGame = false;
	}

}
