// The scenes that the scripts load, built from the scripts of src/ on the Unity stand-in of stubs/.
// Every texture, font, sound and skin is a blank placeholder with a name.
using UnityEngine;

public static class Scenes {

	/// <summary>The build list, in the order of ControllerAdMob's indexes, then the start scene.</summary>
	public static void Register(){
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("SelectLevels", SelectLevels);
		Host.AddScene("MainLevel", MainLevel);
		Host.AddScene("Config", Config);
		Host.AddScene("Start", Start);
	}

	static T Asset<T>(string name) where T : Object, new() { return new T { name = name }; }

	/// <summary>The world point under a pixel, counted from the bottom-left, for the camera at (0,0,-10).</summary>
	static Vector3 World(float px, float py){
		return new Vector3((px / Screen.width - 0.5f) * 20f * Screen.width / Screen.height, (py / Screen.height - 0.5f) * 20f, 0);
	}

	static GameObject Obj(string name, Vector3 position, GameObject parent = null){
		var g = new GameObject(name);
		if(parent != null) g.transform.parent = parent.transform;
		g.transform.position = position;
		return g;
	}

	static GameObject Camera(){
		var g = Obj("Main Camera", new Vector3(0, 0, -10));
		g.AddComponent<Camera>();
		g.AddComponent<AudioSource>();
		return g;
	}

	static GUITexture Texture(GameObject g, string texture){
		var t = g.AddComponent<GUITexture>();
		t.texture = Asset<Texture>(texture);
		return t;
	}

	static GUIText Text(string name, Vector3 position, GameObject parent = null){
		return Obj(name, position, parent).AddComponent<GUIText>();
	}

	/// <summary>A corner button whose normal state puts its bottom-left corner at pixel (px, py).</summary>
	static T Button<T>(string name, float px, float py) where T : MonoBehaviour {
		var g = Obj(name, Vector3.zero);
		Texture(g, name);
		g.AddComponent<AudioSource>().clip = Asset<AudioClip>("button");
		T script = g.AddComponent<T>();
		typeof(T).GetField("place").SetValue(script, Obj(name + "Place", World(px, py) + new Vector3(1.2f, 1.25f, 0)));
		return script;
	}

	static GameObject Bubble(string name, Vector3 position, float scale, GameObject parent){
		var g = Obj(name, position, parent);
		g.transform.localScale = new Vector3(scale, scale, scale);
		g.AddComponent<Rigidbody>();
		g.AddComponent<SphereCollider>();
		g.AddComponent<Renderer>();
		g.AddComponent<AudioSource>().clip = Asset<AudioClip>("bubble");
		g.AddComponent<BubbleTouch>().enabled = false;
		return g;
	}

	static void Start(){
		Camera();
		Texture(Obj("Loading", Vector3.zero), "loading").gameObject.AddComponent<LoadingGUI>();
		Obj("LevelManagerTest", Vector3.zero).AddComponent<LevelManagerTest>();
		Text("Resolution", new Vector3(0.05f, 0.5f, 0)).gameObject.AddComponent<Resolutionandfont>();
	}

	static void MainMenu(){
		var menu = Host.Prefab("Menu");
		Bubble("BubbleTitle", new Vector3(0, 5, -1), 4, menu);
		Bubble("BubbleStart", new Vector3(0, 0, -1), 3, menu).AddComponent<BubbleStart>();
		Bubble("BubbleConfig", new Vector3(-3, -5, -1), 3, menu).AddComponent<BubbleConfig>();
		var exit = Bubble("BubbleExit", new Vector3(3, -5, -1), 3, menu).AddComponent<BubbleExit>();
		exit.Skin = Asset<GUISkin>("exit skin");
		exit.soundButton = Asset<AudioClip>("button");
		Text("Title", Vector3.zero, menu).gameObject.AddComponent<TitleText>().target = menu.transform.FindChild("BubbleTitle");
		Text("StartText", Vector3.zero, menu).gameObject.AddComponent<StartText>().target = menu.transform.FindChild("BubbleStart");

		var camera = Camera();
		camera.AddComponent<StartMainMenu>().prefabMenu = menu;
		camera.AddComponent<ControllerAdMob>();
		Obj("Contorno", Vector3.zero).AddComponent<AsignarContorno>();
	}

	static void SelectLevels(){
		var level = Host.Prefab("Level");
		Texture(level, "level");
		level.AddComponent<AudioSource>().clip = Asset<AudioClip>("button");
		level.AddComponent<SelectLevel>();
		Text("Text", Vector3.zero, level);

		var camera = Camera();
		var main = camera.AddComponent<MainSelectMode>();
		var strip = camera.AddComponent<SelectMode>();
		strip.Skin = Asset<GUISkin>("mode skin");
		// Each mode button lies under the strip's button of the same mode.
		main.mult = Button<Mult>("Mult", 0, 1097).guiTexture;
		main.suma = Button<Suma>("Suma", 142, 1033).guiTexture;
		main.all = Button<all>("All", 284, 1097).guiTexture;
		main.resta = Button<Resta>("Resta", 427, 1033).guiTexture;
		main.div = Button<Div>("Div", 569, 1097).guiTexture;
		foreach(string mode in new[]{ "suma", "resta", "mult", "div", "all" }){
			typeof(MainSelectMode).GetField(mode + "E").SetValue(main, Asset<Texture>(mode + " lit"));
			typeof(MainSelectMode).GetField(mode + "D").SetValue(main, Asset<Texture>(mode + " dim"));
			typeof(SelectMode).GetField(mode + "N").SetValue(strip, Asset<Texture2D>(mode + " strip"));
			typeof(SelectMode).GetField(mode + "A").SetValue(strip, Asset<Texture2D>(mode + " strip pressed"));
		}
		main.prefabLevel = level;
		main.firstTime = Asset<Texture>("first time");
		main.bronze = Asset<Texture>("bronze");
		main.silver = Asset<Texture>("silver");
		main.gold = Asset<Texture>("gold");

		var up = Obj("UpLevels", Vector3.zero);
		main.upLevels = Texture(up, "up");
		up.AddComponent<AudioSource>();
		var upButton = up.AddComponent<UpLevelsButton>();
		upButton.upNor = Asset<Texture>("up");
		upButton.upAct = Asset<Texture>("up pressed");
		var down = Obj("DownLevels", Vector3.zero);
		main.downLevels = Texture(down, "down");
		down.AddComponent<AudioSource>();
		var downButton = down.AddComponent<DownLevelsButton>();
		downButton.downNor = Asset<Texture>("down");
		downButton.downAct = Asset<Texture>("down pressed");
		BackButton();
		camera.AddComponent<ControllerAdMob>();
	}

	static void BackButton(){
		var back = Obj("Back", Vector3.zero);
		Texture(back, "back");
		back.AddComponent<AudioSource>();
		var button = back.AddComponent<BackButtonGT>();
		button.backNor = Asset<Texture>("back");
		button.backAct = Asset<Texture>("back pressed");
	}

	static void MainLevel(){
		var lancon = Asset<Font>("Lancon");
		var camera = Camera();
		var main = camera.AddComponent<MainLevel>();
		main.messageLevel = Text("MessageLevel", Vector3.zero);
		main.GuiTime = Text("Time", Vector3.zero);
		main.NumberObjct = Text("NumberObjective", Vector3.zero);
		main.NumberObjct.font = lancon;
		main.NumberOpr = Text("NumberOperations", Vector3.zero);
		main.Foza = Obj("FozaPlace", new Vector3(0, 7.5f, 0));
		main.Foza.AddComponent<Renderer>();
		main.TimeBox = Obj("TimeBox", new Vector3(-4.5f, 6.2f, 0));
		main.numberBox = Obj("NumberBox", new Vector3(4.5f, 6.2f, 0));
		main.suma = Button<SumaTexture>("SumaTexture", 40, 0).guiTexture;
		main.resta = Button<RestaTexture>("RestaTexture", 200, 0).guiTexture;
		main.mult = Button<MultTexture>("MultTexture", 360, 0).guiTexture;
		main.div = Button<DivTexture>("DivTexture", 520, 0).guiTexture;
		foreach(string op in new[]{ "suma", "resta", "mult", "div" }){
			typeof(MainLevel).GetField(op + "E").SetValue(main, Asset<Texture>(op + " lit"));
			typeof(MainLevel).GetField(op + "D").SetValue(main, Asset<Texture>(op + " dim"));
		}
		main.neutral = Asset<Texture>("neutral");
		main.Skin = Asset<GUISkin>("level skin");
		main.fozaCorrect = Asset<AudioClip>("correct");
		main.fozaIncorrect = Asset<AudioClip>("incorrect");
		main.buttonSound = Asset<AudioClip>("button");
		camera.AddComponent<ControllerAdMob>();
		Obj("Contorno", Vector3.zero).AddComponent<AsignarContorno>();

		// Foza and its wider Extra stand from the hole's lower-left corner.
		var corner = Obj("FozaCorner", main.Foza.transform.position - new Vector3(1.67f, 1.67f, 0));
		foreach(string name in new[]{ "Foza", "Extra" }){
			var hole = Obj(name, Vector3.zero);
			Texture(hole, "foza");
			hole.AddComponent<Foza>().place = corner;
		}

		var tutorial = Obj("Tutorial", new Vector3(0, 0, 5));
		tutorial.AddComponent<BoxCollider>().size = new Vector3(12, 20, 0.1f);
		tutorial.AddComponent<Renderer>().enabled = false;
		var tuto = tutorial.AddComponent<Tutorial>();
		tuto.style = new GUIStyle();
		tuto.backGround = Obj("TutorialBackground", new Vector3(0, 0, 6));
		tuto.backGround.AddComponent<Renderer>();
		tuto.backGround.SetActive(false);

		var bubble = Host.Prefab("Bubble");
		bubble.transform.localScale = new Vector3(180, 180, 180);
		bubble.AddComponent<Rigidbody>();
		bubble.AddComponent<SphereCollider>().radius = 1f / 180;
		bubble.AddComponent<Renderer>();
		bubble.AddComponent<AudioSource>();
		var control = bubble.AddComponent<BubbleControl>();
		control.Correct = Asset<AudioClip>("correct");
		control.Incorrect = Asset<AudioClip>("incorrect");
		control.touchSound = Asset<AudioClip>("touch");
		var next = Button<BubbleNextTexture>("BubbleNext", 560, 1120);
		next.prefabBubble = bubble;
		next.restTime = Text("RestTime", Vector3.zero);
		next.restTime.text = "-3";
		next.restTime.enabled = false;

		Text("EmptyGUIText", Vector3.zero).font = lancon;
		Obj("aleatorioPrefab", Vector3.zero).AddComponent<Renderer>();
		foreach(string name in new[]{ "prefabBubbleExplode", "prefabBubbleExplodeFoza" }){
			var explode = Obj(name, Vector3.zero);
			explode.AddComponent<ParticleEmitter>();
			explode.AddComponent<ParticleAnimator>();
		}
		Texture(Obj("GuiBubble", Vector3.zero), "bubble");
		Obj("CubeBottonCenter", new Vector3(0, -9, 0)).AddComponent<Renderer>();
		var pause = Button<Pausa>("Pausa", 0, 1120);
		pause.Skin = Asset<GUISkin>("pause skin");
		pause.buttonSound = Asset<AudioClip>("button");
	}

	static void Config(){
		var camera = Camera();
		var config = camera.AddComponent<GuiConfig>();
		config.skin = Asset<GUISkin>("config skin");
		config.soundButton = Asset<AudioClip>("button");
		camera.AddComponent<ControllerAdMob>();
		BackButton();
	}
}
