// The Unity player's part: builds the scenes, starts in the start scene, runs the frame loop
// and reads the player's taps, drags and keys from standard input.
using System;
using System.Text;
using UnityEngine;

public static class Player {

	/// <summary>Starts the game afresh in the start scene, or another; prefsPath is the file that keeps progress, or null.</summary>
	public static void Boot(string prefsPath, string scene = "Start"){
		Host.Reset();
		PlayerPrefs.path = prefsPath;
		Scenes.Register();
		Host.Load(scene);
	}

	static void Frame(KeyCode down, KeyCode up, params Touch[] touches){
		if(Host.quit) return;
		Input.Set(touches, down, up);
		Host.Frame();
	}

	static Touch At(TouchPhase phase, float x, float y) { return new Touch(phase, new Vector2(x, y)); }

	public static void Tap(float x, float y){
		Frame(KeyCode.None, KeyCode.None, At(TouchPhase.Began, x, y));
		Frame(KeyCode.None, KeyCode.None, At(TouchPhase.Ended, x, y));
	}

	public static void Drag(float x1, float y1, float x2, float y2){
		Frame(KeyCode.None, KeyCode.None, At(TouchPhase.Began, x1, y1));
		for(int i = 1; i <= 10; i++)
			Frame(KeyCode.None, KeyCode.None, At(TouchPhase.Moved, x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10));
		Frame(KeyCode.None, KeyCode.None, At(TouchPhase.Ended, x2, y2));
	}

	public static void Key(KeyCode key){
		Frame(key, KeyCode.None);
		Frame(KeyCode.None, key);
	}

	/// <summary>Runs 50 frames a second.</summary>
	public static void Wait(float seconds){
		for(int i = 0; i < Math.Round(seconds * 50); i++) Frame(KeyCode.None, KeyCode.None);
	}

	/// <summary>The screen, in the pixels that Tap takes.</summary>
	public static string Show(){
		var s = new StringBuilder("scene " + Host.sceneName + "\n");
		foreach(var g in Host.Objects()){
			GUIText t = g.guiText;
			if(t != null && t.enabled)
				s.Append("text    " + g.name + " \"" + t.text.Replace("\n", "\\n") + "\" at (" + Math.Round(t.screenRect.x) + ", " + Math.Round(t.screenRect.y) + ")" + (t.color.a < 1 ? " alpha " + t.color.a.ToString("0.00") : "") + "\n");
			GUITexture x = g.guiTexture;
			if(x != null && x.enabled)
				s.Append("texture " + g.name + " " + (x.texture != null ? x.texture.name : "none") + " " + x.screenRect + "\n");
			Renderer renderer = g.renderer;
			if(g.GetComponent<Collider>() != null && renderer != null && renderer.enabled){
				Vector3 v = UnityEngine.Camera.main.WorldToViewportPoint(g.transform.position);
				s.Append("object  " + g.name + " at (" + Math.Round(v.x * Screen.width) + ", " + Math.Round(v.y * Screen.height) + ")\n");
			}
		}
		foreach(var control in Host.gui)
			s.Append(control.kind.PadRight(8) + "\"" + (control.text ?? "").Replace("\n", "\\n") + "\" " + control.rect + " from the top-left\n");
		return s.ToString();
	}

	public static void Main(){
		Boot("PlayerPrefs.txt");
		string line;
		while(!Host.quit && (line = Console.ReadLine()) != null){
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 0) continue;
			try{
				switch(w[0]){
				case "tap": Tap(float.Parse(w[1]), float.Parse(w[2])); break;
				case "drag": Drag(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4])); break;
				case "key": Key(Enum.Parse<KeyCode>(w[1])); break;
				case "wait": Wait(float.Parse(w[1])); break;
				case "show": Console.Write(Show()); break;
				case "quit": Host.quit = true; break;
				default: Console.WriteLine("commands: tap X Y | drag X1 Y1 X2 Y2 | key Escape|UpArrow | wait S | show | quit"); break;
				}
			}catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException){
				Console.WriteLine("? " + e.Message);
			}
		}
		PlayerPrefs.Save();
	}
}
