/*
 * Maps a fixed key to display text according to the static idiom value. A key not listed, or an
 * idiom other than 0 or 1, returns the literal string "null".
 */
using UnityEngine;
using System.Collections.Generic;

public class Language : MonoBehaviour {
	
	//Default
	public static int idiom; 
	private static Dictionary<string,int> wordsIdiom0;
	private static Dictionary<string,int> wordsIdiom1;
	public static string traductor(string palabra){
		string temp = "null";
		if(idiom == 0){	
			switch(palabra){
				case "Mate burbujas":
				temp = "Mate\nBurbujas";
				break;
				case "Tutorial":
				temp = "Tutorial";
				break;	
			}
		}
		if(idiom == 1){
			switch(palabra){
				case "Mate burbujas":
				temp = "Mate\nBurbujas";
				break;
				case "Tutorial":
				temp = "Tutorial";
				break;	
			}
		}
		return temp;
	}

}
