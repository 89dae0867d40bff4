/*
 * Xunit tests that start the game in one scene through Game.Open or Game.Level, drive it with
 * taps, drags, keys and waits from Player, and then check texts, textures, stored PlayerPrefs, the
 * loaded scene and the OnGUI controls. Each test covers one job of the game: start-up, the menu
 * and its prompts, options, level selection, and play in MainLevel. Time moves only where a test
 * calls Player.Wait or Host.Frame. Pairs of waits such as 0.9 then 0.2 seconds bracket a
 * one-second delay from both sides. The game state is static and shared, which is why Helpers
 * turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, through the scenes that the example builds.</summary>
public class JobTests {

	/// <summary>
	/// Mode names indexed by the number stored under ModeElected: 0 Suma, 1 Resta, 2 Mult, 3 Div, 4
	/// All. The tests index this array by mode number.
	/// </summary>
	static string[] Modes = { "Suma", "Resta", "Mult", "Div", "All" };

	[Fact]
	public void StartUpShowsTheLoadingScreenThroughTheMenuLoad(){
		Game.Open("Start");
		// The first line of the Resolution text is 720 × 1280 = 921600, followed by the two sizes.
		Assert.Equal("921600\nScreen.width: 720\nScreen.height: 1280\n72", Game.Text("Resolution"));
		Assert.Equal("(x 0, y 0, w 720, h 1280)", Game.Find("Loading").guiTexture.screenRect.ToString());
		// After 1.1 seconds MainMenu is loaded but still covered: Loading remains and all four
		// menu bubbles are disabled. They are enabled only after another 3.1 seconds.
		Player.Wait(1.1f);
		Assert.Equal("MainMenu", Host.sceneName);
		Assert.NotNull(Game.Find("Loading"));
		BubbleTouch[] bubbles = Game.Find("Menu(Clone)").GetComponentsInChildren<BubbleTouch>();
		Assert.Equal(4, bubbles.Length);
		Assert.All(bubbles, b => Assert.False(b.enabled));
		Player.Wait(3.1f);
		Assert.Null(Game.Find("Loading"));
		Assert.All(bubbles, b => Assert.True(b.enabled));
	}

	[Fact]
	public void MainMenuShowsTheTitleAndBubblesThatDriftAndShrinkWhilePressed(){
		Game.Open("Start");
		// 4.3 seconds gets past the loading screen checked in the first test.
		Player.Wait(4.3f);
		Assert.NotEmpty(Game.Text("Title"));
		Assert.NotEqual("null", Game.Text("Title"));
		Assert.Equal(Application.systemLanguage == SystemLanguage.Spanish ? 0 : 1, PlayerPrefs.GetInt("Idioma"));
		GameObject start = Game.Find("BubbleStart"), title = Game.Find("BubbleTitle");
		Assert.Equal("Start", Game.Text("StartText"));
		Player.Wait(0.02f);
		// The labels sit at the viewport point one unit above their bubble, compared to two
		// decimals.
		Vector3 label = Camera.main.WorldToViewportPoint(start.transform.position + Vector3.up);
		Assert.Equal(label.x, Game.Find("StartText").transform.position.x, 2);
		label = Camera.main.WorldToViewportPoint(title.transform.position + Vector3.up);
		Assert.Equal(label.x, Game.Find("Title").transform.position.x, 2);
		Assert.Equal(label.y, Game.Find("Title").transform.position.y, 2);
		Assert.Equal(1f, title.GetComponent<Rigidbody>().velocity.magnitude, 3);

		Vector3 scale = title.transform.localScale;
		// Input.Set followed by Host.Frame runs exactly one frame, so a single step can be
		// measured. A held touch scales the bubble by 24/25, so a scale of 1.0 becomes 0.96, and
		// ending the touch restores it.
		Input.Set(new[]{ new Touch(TouchPhase.Began, Game.Pixel(title)) }, KeyCode.None, KeyCode.None);
		Host.Frame();
		Assert.Equal(scale.x * 24 / 25, title.transform.localScale.x, 3);
		Input.Set(new[]{ new Touch(TouchPhase.Ended, new Vector2(0, 0)) }, KeyCode.None, KeyCode.None);
		Host.Frame();
		Assert.Equal(scale.x, title.transform.localScale.x, 3);

		// After a minute of drifting, every menu bubble must still be inside x −6..6 and y −10..10
		// and still moving at speed 1.
		Player.Wait(60);
		foreach(var b in Game.Find("Menu(Clone)").GetComponentsInChildren<BubbleTouch>()){
			Vector3 p = b.transform.position;
			Assert.InRange(p.x, -6f, 6f);
			Assert.InRange(p.y, -10f, 10f);
			Assert.Equal(1f, b.rigidbody.velocity.magnitude, 3);
		}
	}

	[Fact]
	public void StartAndOptionsBubblesOpenTheirScenesOneSecondLaterButNotUnderTheExitPrompt(){
		Game.Open("Start");
		Player.Wait(4.3f);
		Game.TapOn(Game.Find("BubbleStart"));
		Player.Wait(0.9f);
		Assert.Equal("MainMenu", Host.sceneName);
		Player.Wait(0.2f);
		Assert.Equal("SelectLevels", Host.sceneName);

		Game.Open("Start");
		Player.Wait(4.3f);
		// While the exit prompt is open, taps on both moved bubbles must not change the scene.
		Player.Key(KeyCode.Escape);
		Game.Place(Game.Find("BubbleConfig"), -3, -8);
		Game.Place(Game.Find("BubbleStart"), 3, -8);
		Game.TapOn(Game.Find("BubbleConfig"));
		Game.TapOn(Game.Find("BubbleStart"));
		Player.Wait(1.2f);
		Assert.Equal("MainMenu", Host.sceneName);
		// These two clicks close the rating prompt and then the exit prompt. The two trailing
		// spaces are part of the control text.
		Game.Click("Ask me later");
		Game.Click("No  ");
		Game.TapOn(Game.Find("BubbleConfig"));
		Player.Wait(1.1f);
		Assert.Equal("Config", Host.sceneName);
	}

	[Fact]
	public void ExitPromptAsksForARatingWhileTheCountIsAboveZeroThenToQuit(){
		Game.Open("Start");
		Player.Wait(4.3f);
		// Rate starts at 3, and No, thanks lowers it to 2 and turns the prompt into Exit?.
		Assert.Equal(3, PlayerPrefs.GetInt("Rate"));
		Player.Key(KeyCode.Escape);
		string[] rate = Game.Controls();
		Assert.StartsWith("Please rate", rate[0]);
		Assert.Equal(new[]{ "Yes", "Ask me later", "No, thanks" }, rate.Skip(1));
		Game.Click("No, thanks");
		Assert.Equal(2, PlayerPrefs.GetInt("Rate"));
		Assert.Equal(new[]{ "Exit?", "No  ", "Yes" }, Game.Controls());
		Game.Click("No  ");
		Assert.Empty(Game.Controls());
		Game.Place(Game.Find("BubbleExit"), 3, -5);
		Game.TapOn(Game.Find("BubbleExit"));
		// The exit bubble opens its prompt about one second after the tap, not at 0.9 seconds.
		Player.Wait(0.9f);
		Assert.Empty(Game.Controls());
		Player.Wait(0.2f);
		Game.Click("Yes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void OptionsChangeTheLanguageResetProgressAndShowCreditsOneBoxAtATime(){
		// Starts in English (Idioma 1) with progress for mode 0, so that a reset has something to
		// remove.
		Game.Open("Config", "Idioma", 1, "maxLevel[0]", 5);
		Game.Click("Language: ");
		Game.Click("Spanish");
		// Cancelling leaves Idioma at 1. Confirming with okay sets it to 0, after which the labels
		// are Spanish.
		Game.Click("cancel");
		Assert.DoesNotContain("Languages:", Game.Controls());
		Assert.Equal(1, PlayerPrefs.GetInt("Idioma"));
		Game.Click("Language: ");
		Game.Click("Spanish");
		Game.Click("okay");
		Assert.Equal(0, PlayerPrefs.GetInt("Idioma"));
		Assert.Contains("Idioma: ", Game.Controls());

		Game.Click("Reiniciar ");
		Assert.Contains("Se borrará el avance\n de la partida", Game.Controls());
		Game.Click("aceptar");
		// The reset removes progress keys but keeps the language.
		Assert.False(PlayerPrefs.HasKey("maxLevel[0]"));
		Assert.True(PlayerPrefs.HasKey("Idioma"));
		Assert.Equal(0, PlayerPrefs.GetInt("Idioma"));

		Game.Click("Créditos");
		Assert.Contains("Carla Nieto Vidal", Game.Controls());
		// Opening another option replaces the credits box, so only one box shows at a time.
		Game.Click("Reiniciar ");
		Assert.DoesNotContain("Carla Nieto Vidal", Game.Controls());
		Assert.Contains("Se borrará el avance\n de la partida", Game.Controls());
	}

	[Fact]
	public void BackButtonReturnsToTheMenuOnlyOnAPressThatBeginsAndEndsOnIt(){
		Game.Open("SelectLevels");
		Rect r = Game.Find("Back").guiTexture.screenRect;
		// One drag begins on Back and ends elsewhere, and the other ends on Back but begins
		// elsewhere. Neither may leave SelectLevels.
		Player.Drag(r.x + 10, r.y + 10, 700, 700);
		Player.Drag(700, 700, r.x + 10, r.y + 10);
		Player.Wait(0.02f);
		Assert.Equal("SelectLevels", Host.sceneName);
		Game.Press("Back");
		Assert.Equal("MainMenu", Host.sceneName);
	}

	[Fact]
	public void ModeButtonLightsItsModeAndSelectLevelsReopensOnIt(){
		// Record 2 on level 1 of mode 1 must show as silver once Resta is chosen.
		Game.Open("SelectLevels", "record[1,1]", 2, "maxLevel[1]", 1);
		Assert.Equal("suma lit", Game.Texture("Suma"));
		Game.Press("Resta");
		Assert.Equal(new[]{ "suma dim", "resta lit", "mult dim", "div dim", "all dim" }, Modes.Select(Game.Texture));
		Assert.Equal(1, PlayerPrefs.GetInt("ModeElected"));
		Assert.Equal("silver", Game.Texture("botonLevel: 1"));
		// Reloading the scene must reopen on the mode stored by the press.
		Host.Load("SelectLevels");
		Player.Wait(0.02f);
		Assert.Equal("resta lit", Game.Texture("Resta"));
	}

	[Fact]
	public void EachButtonOfTheModeStripChoosesItsMode(){
		// Points that only the strip covers, from the left: mult, suma, all, resta, div.
		var taps = new[]{ (77, 1262, 2), (220, 1198, 0), (362, 1262, 4), (500, 1198, 1), (646, 1262, 3) };
		Game.Open("SelectLevels", "record[2,1]", 3, "maxLevel[2]", 1);
		foreach(var (x, y, mode) in taps){
			Player.Tap(x, y);
			Assert.Equal(mode, PlayerPrefs.GetInt("ModeElected"));
			Assert.EndsWith(" lit", Game.Texture(Modes[mode]));
			// Only mode 2 has a record on level 1, and a record of 3 shows as gold. Every other
			// mode shows first time.
			Assert.Equal(mode == 2 ? "gold" : "first time", Game.Texture("botonLevel: 1"));
		}
	}

	[Fact]
	public void LevelPagesOpenEvery15RecordPointsAndTheButtonsTurnThem(){
		// Records total 10 × 3 + 1 + 2 = 33 points. At one page per 15 points, two extra pages
		// open, so the first shown page starts at level 19.
		var prefs = new object[]{ "maxLevel[0]", 12, "record[0,11]", 1, "record[0,12]", 2 }.ToList();
		for(int i = 1; i <= 10; i++) prefs.AddRange(new object[]{ "record[0," + i + "]", 3 });
		Game.Open("SelectLevels", prefs.ToArray());
		string Number(int button) { return Game.Find("botonLevel: " + button).transform.FindChild("Text").guiText.text; }
		Assert.Equal("19", Number(1));
		Assert.True(Game.Find("UpLevels").guiTexture.enabled);
		Assert.False(Game.Find("DownLevels").guiTexture.enabled);
		Game.Press("UpLevels");
		// UpLevels moves to lower level numbers: from 19 to the page 10–18.
		Assert.Equal(Enumerable.Range(10, 9).Select(n => n.ToString()), Enumerable.Range(1, 9).Select(Number));
		// Levels 10–13 on this page: 10 has record 3 (gold), 11 has 1 (bronze), 12 has 2 (silver),
		// and 13 has none.
		Assert.Equal(new[]{ "gold", "bronze", "silver", "first time" }, Enumerable.Range(1, 4).Select(b => Game.Texture("botonLevel: " + b)));
		Assert.True(Game.Find("DownLevels").guiTexture.enabled);
		Game.Press("UpLevels");
		Assert.Equal("1", Number(1));
		// On the first page UpLevels is disabled, and pressing it again leaves the page unchanged.
		Assert.False(Game.Find("UpLevels").guiTexture.enabled);
		Game.Press("UpLevels");
		Assert.Equal("1", Number(1));
		Game.Press("DownLevels");
		Assert.Equal("10", Number(1));
	}

	[Fact]
	public void LevelButtonStoresTheLevelAndOpensIt(){
		Game.Open("SelectLevels");
		Game.Press("botonLevel: 5");
		Assert.Equal(5, PlayerPrefs.GetInt("LevelElected"));
		Assert.Equal("MainLevel", Host.sceneName);
	}

	[Fact]
	public void LevelSetUpShowsOperationsTimeTargetOperatorAndAFadingTitle(){
		// Mode 2 (Mult), level 9, record 2.
		Game.Level(2, 9, 2);
		Assert.Equal("7", Game.Text("NumberOperations"));
		Assert.Equal("2:20", Game.Text("Time"));
		Assert.Contains(int.Parse(Game.Text("NumberObjective")), new[]{ 2, 3, 4, 5, 6, 8, 10 });
		Assert.Equal(new[]{ "neutral", "neutral", "mult lit", "neutral" }, new[]{ "SumaTexture", "RestaTexture", "MultTexture", "DivTexture" }.Select(Game.Texture));
		Assert.Equal("Nivel 9", Game.Text("MessageLevel"));
		// The level title has faded to alpha 0 after 5 seconds.
		Player.Wait(5.1f);
		Assert.Equal(0f, Game.Find("MessageLevel").guiText.color.a, 2);
	}

	[Fact]
	public void TutorialShowsOnTheFirstPlayOfLevelOneAndATapAfterThreeSecondsStartsTheGame(){
		// Level 1 with record 0 is the case that shows the tutorial. A tap before 3 seconds is
		// ignored.
		Game.Level(0, 1);
		Assert.Contains("Tutorial", Game.Controls());
		Assert.Equal("", Game.Text("NumberOperations"));
		Assert.Empty(Game.Bubbles());
		Game.TapOn(Game.Find("Tutorial"));
		Assert.Contains("Tutorial", Game.Controls());
		Player.Wait(3);
		Game.TapOn(Game.Find("Tutorial"));
		Player.Wait(0.02f);
		Assert.DoesNotContain("Tutorial", Game.Controls());
		Assert.Equal("1", Game.Text("NumberOperations"));
		Assert.Equal("1", Game.Text("NumberObjective"));
	}

	[Fact]
	public void BubblesComeAtTheStartEveryFiveSecondsAndOnDemandUpToEight(){
		// Level 9 starts with one bubble, and a second arrives after 5 seconds. BubbleNext costs 3
		// seconds of endTime, and the UpArrow bubble after it costs another 8, for a total of 11.
		MainLevel main = Game.Level(0, 9);
		Assert.Single(Game.Bubbles());
		Player.Wait(5.1f);
		Assert.Equal(2, Game.Bubbles().Length);
		int end = main.endTime;
		Game.Press("BubbleNext");
		Assert.Equal(3, Game.Bubbles().Length);
		Assert.Equal(end - 3, main.endTime);
		Player.Key(KeyCode.UpArrow);
		Assert.Equal(4, Game.Bubbles().Length);
		Assert.Equal(end - 11, main.endTime);
		// With only ten seconds left, a request adds no bubble.
		main.endTime = Mathf.RoundToInt(Time.time) + 10;
		Game.Press("BubbleNext");
		Assert.Equal(4, Game.Bubbles().Length);
		main.endTime += 1000;
		// Six more requests from four bubbles reach only nine, and ten further seconds add none.
		for(int i = 0; i < 6; i++) Player.Key(KeyCode.UpArrow);
		Assert.Equal(9, Game.Bubbles().Length);
		Player.Wait(10);
		Assert.Equal(9, Game.Bubbles().Length);
	}

	[Fact]
	public void DraggingABubbleOntoAnotherAppliesTheOperatorWithTheOtherNumberFirst(){
		// Mode 1 is Resta, with 7 on the left and 3 on the right. Dragging 3 onto 7 gives 7 − 3 =
		// 4, so the target's number comes first. The dragged bubble is destroyed.
		GameObject[] pair = Game.Pair(1, 7, 3);
		GameObject a = pair[0], b = pair[1];
		BubbleNextTexture next = Game.Find("BubbleNext").GetComponent<BubbleNextTexture>();
		int count = next.numberOfBubbles;
		Game.DragOnto(b, a);
		Assert.Equal("4", Game.Text("Text" + a.name));
		Assert.False(b);
		Assert.Equal(count - 1, next.numberOfBubbles);
		Assert.Contains("sound: correct", Game.Log.ToString());

		// A touch that begins on no bubble merges neither the bubble used up nor one tapped before.
		Player.Drag(360, 900, Game.Pixel(a).x, Game.Pixel(a).y);
		GameObject c = Game.Bubble(2, 3, 0);
		Game.TapOn(c);
		Player.Drag(360, 900, Game.Pixel(a).x, Game.Pixel(a).y);
		Player.Wait(0.02f);
		Assert.Equal("4", Game.Text("Text" + a.name));
		Assert.True(c);
		// Neither stray drag may throw.
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}

	[Fact]
	public void DroppingTheTargetScoresAndTheLastOneWinsTheLevel(){
		// Mode 0, level 3: two operations with target 3. Dropping a 2 plays incorrect and keeps
		// the bubble, while a 3 scores and is removed.
		MainLevel main = Game.Level(0, 3);
		Assert.Equal("2", Game.Text("NumberOperations"));
		Assert.Equal("3", Game.Text("NumberObjective"));
		GameObject b = Game.Bubble(2, 0, 0);
		Game.Drop(b);
		Assert.Contains("sound: incorrect", Game.Log.ToString());
		Assert.Equal("2", Game.Text("NumberOperations"));
		Assert.True(b);
		Game.Find("Text" + b.name).guiText.text = "3";
		Game.Drop(b);
		Assert.Equal("1", Game.Text("NumberOperations"));
		Assert.False(b);
		Game.Drop(Game.Bubble(3, 0, 0));
		Assert.Equal("0", Game.Text("NumberOperations"));
		// The last operation wins: time stops, and Siguiente nivel stores maxLevel 3 and record 1
		// and moves to level 4.
		Assert.Equal(0, Time.timeScale);
		Game.Click("Siguiente nivel");
		Assert.Equal(3, PlayerPrefs.GetInt("maxLevel[0]"));
		Assert.Equal(1, PlayerPrefs.GetInt("record[0,3]"));
		Assert.Equal(4, PlayerPrefs.GetInt("LevelElected"));
		Assert.Equal("Nivel 4", Game.Text("MessageLevel"));
	}

	[Fact]
	public void ClockCountsDownFlashesInItsLastTenSecondsAndTimeUpOffersARetry(){
		MainLevel main = Game.Level(0, 3);
		Assert.Equal("1:00", Game.Text("Time"));
		Player.Wait(50.6f);
		// 60 − 50.6 leaves 9.4 seconds, which shows as 0:09. One second later the clock's font
		// size has changed.
		Assert.Equal("0:09", Game.Text("Time"));
		int size = Game.Find("Time").guiText.fontSize;
		Player.Wait(1);
		Assert.NotEqual(size, Game.Find("Time").guiText.fontSize);
		Player.Wait(10);
		Assert.Equal(0, Time.timeScale);
		// After another ten seconds time is up: time stops and gameOver is 2. Retrying resets the
		// clock to 1:00.
		Assert.Equal(2, main.gameOver);
		Game.Click("¡tiempo! \n ¿Reintentar?");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("1:00", Game.Text("Time"));
	}

	[Fact]
	public void InMixedModeTheOperatorButtonsChooseTheOperator(){
		// Only mode 4 lets the operator buttons change OperatorSelect. In mode 1 it stays 1 and
		// Mult stays neutral.
		MainLevel main = Game.Level(4, 9);
		Game.Press("MultTexture");
		Assert.Equal(2, main.OperatorSelect);
		Assert.Equal(new[]{ "suma dim", "resta dim", "mult lit", "div dim" }, new[]{ "SumaTexture", "RestaTexture", "MultTexture", "DivTexture" }.Select(Game.Texture));
		main = Game.Level(1, 9);
		Game.Press("MultTexture");
		Assert.Equal(1, main.OperatorSelect);
		Assert.Equal("neutral", Game.Texture("MultTexture"));
	}

	[Fact]
	public void PauseFreezesTheGameAndEachMenuChoiceUnfreezesIt(){
		Game.Level(0, 9, 0);
		Game.Press("Pausa");
		Assert.Equal(0, Time.timeScale);
		float time = Time.time;
		Player.Wait(1);
		// While paused, Time.time does not advance during a wait.
		Assert.Equal(time, Time.time);
		Game.Click("Continuar");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Menú", Game.Controls());
		// Each menu choice loads its scene and restores timeScale to 1.
		foreach(var (choice, scene) in new[]{ ("Reiniciar", "MainLevel"), ("Seleccionar nivel", "SelectLevels"), ("Opciones", "Config") }){
			Game.Level(0, 9);
			Game.Press("Pausa");
			Game.Click(choice);
			Assert.Equal(scene, Host.sceneName);
			Assert.Equal(1, Time.timeScale);
		}
		MainLevel main = Game.Level(0, 9);
		// Setting endTime to 0 ends the level, after which Pausa opens no menu.
		main.endTime = 0;
		Player.Wait(0.02f);
		Game.Press("Pausa");
		Assert.DoesNotContain("Menú", Game.Controls());
	}

	[Fact]
	public void AdsMakeTheBannerOnceAndLaterScenesHideOrShowIt(){
		// Clearing the flag makes the banner be created anew. Across five scene loads it is
		// created once, and the same AdMobPlugin is kept.
		InicialAdMob.flagCreated = false;
		Game.Open("MainMenu");
		AdMobPlugin ad = InicialAdMob.admob;
		Assert.True(ad.bannerShown);
		foreach(string scene in new[]{ "SelectLevels", "MainLevel", "Config" }){
			Host.Load(scene);
			Player.Wait(0.02f);
			Assert.False(ad.bannerShown);
		}
		Host.Load("MainMenu");
		Player.Wait(0.02f);
		Assert.True(ad.bannerShown);
		string log = Game.Log.ToString();
		Assert.Single(log.Split('\n'), l => l.StartsWith("ad: CreateBanner"));
		Assert.Equal(4, log.Split('\n').Count(l => l.StartsWith("ad: ShowInterstitial")));
		Assert.Same(ad, InicialAdMob.admob);
	}
}
