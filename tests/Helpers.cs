using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example program does, and reads what it shows.</summary>
static class Game {

	/// <summary>What the game wrote to standard error: sounds, ads, opened addresses.</summary>
	public static StringWriter Log;

	/// <summary>Starts the game in a scene, with stored preferences given as key, value pairs.</summary>
	public static void Open(string scene, params object[] prefs){
		Log = new StringWriter();
		Console.SetError(Log);
		Player.Boot(null, scene);
		for(int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		Player.Wait(0.02f);
	}

	/// <summary>Plays a level with no tutorial in the way, unless asked for level 1 with record 0.</summary>
	public static MainLevel Level(int mode, int level, int record = 0){
		Open("MainLevel", "ModeElected", mode, "LevelElected", level, "record[" + mode + "," + level + "]", record);
		return Camera.main.GetComponent<MainLevel>();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return Find(name).guiText.text; }
	public static string Texture(string name) { return Find(name).guiTexture.texture.name; }

	/// <summary>The pixel under an object of the world.</summary>
	public static Vector2 Pixel(GameObject g){
		Vector3 v = Camera.main.WorldToViewportPoint(g.transform.position);
		return new Vector2(v.x * Screen.width, v.y * Screen.height);
	}

	public static void TapOn(GameObject g) { Vector2 p = Pixel(g); Player.Tap(p.x, p.y); }

	/// <summary>Taps the middle of a GUITexture.</summary>
	public static void Press(string name){
		Rect r = Find(name).guiTexture.screenRect;
		Player.Tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// <summary>The texts of the OnGUI controls of the last frame.</summary>
	public static string[] Controls() { return Host.gui.Select(c => c.text).ToArray(); }

	/// <summary>Taps the middle of the OnGUI control with this text.</summary>
	public static void Click(string text){
		Rect r = Host.gui.Last(c => c.text == text).rect;
		Player.Tap(r.x + r.width / 2, Screen.height - r.y - r.height / 2);
		Player.Wait(0.02f);
	}

	public static GameObject[] Bubbles(){
		return Host.Objects().Where(g => g.GetComponent<BubbleControl>() != null).OrderBy(g => int.Parse(g.name.Substring(6))).ToArray();
	}

	/// <summary>A new bubble from the UpArrow key, held still at (x, y) with its number set.</summary>
	public static GameObject Bubble(int number, float x, float y){
		Player.Key(KeyCode.UpArrow);
		Player.Wait(0.4f);
		GameObject b = Bubbles().Last();
		Place(b, x, y);
		Find("Text" + b.name).guiText.text = number.ToString();
		return b;
	}

	/// <summary>Plays level 9 of a mode with the first bubble out of the way and two new ones, numbered a and b, left and right.</summary>
	public static GameObject[] Pair(int mode, int a, int b){
		Level(mode, 9);
		Place(Bubbles()[0], 0, -5);
		return new[]{ Bubble(a, -3, 0), Bubble(b, 3, 0) };
	}

	public static void Place(GameObject b, float x, float y){
		b.transform.position = new Vector3(x, y, -1);
		b.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	public static void DragOnto(GameObject from, GameObject to){
		Vector2 a = Pixel(from), b = Pixel(to);
		Player.Drag(a.x, a.y, b.x, b.y);
		Player.Wait(0.02f);
	}

	/// <summary>Drags a bubble onto the hole.</summary>
	public static void Drop(GameObject b){
		Vector2 a = Pixel(b);
		Rect r = Find("Foza").guiTexture.screenRect;
		Player.Drag(a.x, a.y, r.x + r.width / 2, r.y + r.height / 2);
		Player.Wait(0.02f);
	}
}
