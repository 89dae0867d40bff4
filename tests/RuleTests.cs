/*
 * Checks the game's rules by opening scenes or levels through the Game, Player and Host helpers,
 * acting on them and reading back texts, log lines, objects and PlayerPrefs. Game.Level takes a
 * mode, a level and, when given, a record, and Game.Open takes a scene followed by key and value
 * pairs that are stored first. Values that are drawn at random are checked by repeating a level
 * and asserting each result lies in an allowed set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests {

	/// <summary>
	/// Returns the inclusive run from one bound to the other, so Span(6, 9) gives 6, 7, 8, 9
	/// because the count is 9 - 6 + 1 = 4.
	/// </summary>
	static int[] Span(int from, int to) { return Enumerable.Range(from, to - from + 1).ToArray(); }

	[Fact]
	public void TargetsFollowTheModeAndTheLevel(){
		var cases = new (int mode, int level, int[] allowed)[]{
			(0, 1, new[]{ 1 }), (0, 2, new[]{ 2 }), (0, 9, Span(6, 9)),
			(1, 1, new[]{ 1 }), (1, 2, new[]{ 0 }), (1, 9, Span(0, 5)),
			(2, 1, new[]{ 1 }), (2, 2, new[]{ 4 }), (2, 9, new[]{ 2, 3, 4, 5, 6, 8, 10 }),
			(3, 1, new[]{ 1 }), (3, 2, new[]{ 1 }), (3, 9, Span(1, 5)),
			(4, 1, new[]{ 1 }), (4, 2, new[]{ 2 }), (4, 9, Span(0, 9)) };
		// The level 1 and 2 cases each list one fixed value, so one run checks them; above level 2
		// the value is drawn, so fifteen runs sample it.
		foreach(var (mode, level, allowed) in cases)
			for(int i = 0; i < (level > 2 ? 15 : 1); i++){
				Game.Level(mode, level, 1);
				Assert.Contains(int.Parse(Game.Text("NumberObjective")), allowed);
			}
	}

	[Fact]
	public void BubbleNumbersFollowTheModeAndTheLevel(){
		var cases = new (int mode, int level, int[] allowed)[]{
			(0, 1, new[]{ 1 }), (0, 9, Span(1, 5)), (1, 2, new[]{ 1 }), (1, 9, Span(5, 9)),
			(2, 1, new[]{ 1 }), (2, 2, new[]{ 2 }), (2, 9, Span(1, 5)), (3, 2, new[]{ 2 }), (4, 9, Span(1, 5)) };
		foreach(var (mode, level, allowed) in cases)
			for(int i = 0; i < (level > 2 ? 15 : 1); i++){
				Game.Level(mode, level, 1);
				// Gives the level 0.4 seconds before the first bubble's text is read.
				Player.Wait(0.4f);
				Assert.Contains(int.Parse(Game.Text("Textbubble0")), allowed);
			}
		// In division the first bubble is a multiple of the target, at most 20 at level 9.
		for(int i = 0; i < 15; i++){
			Game.Level(3, 9, 1);
			Player.Wait(0.4f);
			int number = int.Parse(Game.Text("Textbubble0"));
			// For example, a target of 4 accepts a first bubble of 12, since 12 % 4 is 0.
			Assert.Equal(0, number % int.Parse(Game.Text("NumberObjective")));
			Assert.InRange(number, 1, 20);
		}
	}

	[Fact]
	public void OperationsAndSecondsEachFollowTheRecord(){
		// One pair per record 0 to 3, compared as value tuples of operation count and time text;
		// record 2 at mode 0, level 9 must show 7 and 2:20.
		var expected = new[]{ ("3", "1:30"), ("5", "2:05"), ("7", "2:20"), ("8", "2:00") };
		for(int record = 0; record < 4; record++){
			Game.Level(0, 9, record);
			Assert.Equal(expected[record], (Game.Text("NumberOperations"), Game.Text("Time")));
		}
	}

	[Fact]
	public void WinningKeepsAHigherMaxLevelCapsTheRecordAtThreeAndLeavesLevel99ForSelectLevels(){
		// The stored maxLevel of 120 is above the won level 99, so the win must leave it at 120
		// while the record is stored as 3.
		MainLevel main = Game.Level(0, 99, 3);
		PlayerPrefs.SetInt("maxLevel[0]", 120);
		main.gameOver = 1;
		// Setting gameOver to 1 and waiting briefly lets the win screen appear before its button
		// is clicked.
		Player.Wait(0.02f);
		Game.Click("Siguiente nivel");
		Assert.Equal(120, PlayerPrefs.GetInt("maxLevel[0]"));
		Assert.Equal(3, PlayerPrefs.GetInt("record[0,99]"));
		Assert.Equal(99, PlayerPrefs.GetInt("LevelElected"));
		Assert.Equal("SelectLevels", Host.sceneName);
	}

	[Fact]
	public void APageNeedsFifteenRecordPointsOfTheChosenMode(){
		// Mode 0 records sum to 3 + 3 + 3 + 3 + 2 = 14, one short of 15, while mode 1 sums to 15;
		// pressing Resta selects mode 1, whose first button then shows 10 and turns on UpLevels.
		Game.Open("SelectLevels", "maxLevel[0]", 5, "record[0,1]", 3, "record[0,2]", 3, "record[0,3]", 3, "record[0,4]", 3, "record[0,5]", 2,
			"maxLevel[1]", 5, "record[1,1]", 3, "record[1,2]", 3, "record[1,3]", 3, "record[1,4]", 3, "record[1,5]", 3);
		Assert.False(Game.Find("UpLevels").guiTexture.enabled);
		Assert.False(Game.Find("DownLevels").guiTexture.enabled);
		Assert.Equal("1", Game.Find("botonLevel: 1").transform.FindChild("Text").guiText.text);
		Game.Press("Resta");
		Assert.Equal("10", Game.Find("botonLevel: 1").transform.FindChild("Text").guiText.text);
		Assert.True(Game.Find("UpLevels").guiTexture.enabled);
		Assert.False(Game.Find("DownLevels").guiTexture.enabled);
	}

	[Fact]
	public void TheRatePromptCountsRefusalsAndAnswersInTheStoredLanguage(){
		// A stored Rate of 1 turned to 0 by a refusal; with Rate 0 the prompt is skipped and the
		// plain exit dialog appears in the language stored under Idioma.
		Game.Open("MainMenu", "Rate", 1, "Idioma", 1);
		Player.Key(KeyCode.Escape);
		Game.Click("No, thanks");
		Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
		Game.Open("MainMenu", "Rate", 0, "Idioma", 0);
		Player.Key(KeyCode.Escape);
		Assert.Equal(new[]{ "¿Salir?", "No  ", "Sí" }, Game.Controls());

		Game.Open("MainMenu", "Rate", 2, "Idioma", 1);
		Player.Key(KeyCode.Escape);
		Game.Click("Ask me later");
		Assert.Equal(2, PlayerPrefs.GetInt("Rate"));
		Assert.Equal("Exit?", Game.Controls()[0]);
		Game.Open("MainMenu", "Rate", 2, "Idioma", 1);
		Player.Key(KeyCode.Escape);
		Game.Click("Yes");
		Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
		// Answering Yes clears Rate, logs the store link being opened and does not quit.
		Assert.Contains("open: market://", Game.Log.ToString());
		Assert.False(Host.quit);
	}

	[Fact]
	public void MergesBelowZeroOrWithARemainderAreRefused(){
		// In mode 1, 3 minus 5 would go below zero, so the merge is refused and both bubbles stay
		// as they were.
		GameObject[] pair = Game.Pair(1, 3, 5);
		GameObject a = pair[0], b = pair[1];
		Game.DragOnto(b, a);
		Assert.Contains("sound: incorrect", Game.Log.ToString());
		Assert.Equal("3", Game.Text("Text" + a.name));
		Assert.True(b);
		Assert.True(b.renderer.enabled);

		pair = Game.Pair(3, 7, 2);
		a = pair[0];
		b = pair[1];
		Game.DragOnto(b, a);
		Assert.Equal("7", Game.Text("Text" + a.name));
		Game.Place(b, 3, 0);
		// Rewriting a's text to 8 turns the retry into 8 / 2 = 4, which has no remainder, so it is
		// accepted and b is destroyed.
		Game.Find("Text" + a.name).guiText.text = "8";
		Game.DragOnto(b, a);
		Assert.Equal("4", Game.Text("Text" + a.name));
		Assert.False(b);

		// In mixed mode a 0 (as from 3 - 3) divides nothing.
		pair = Game.Pair(4, 6, 0);
		a = pair[0];
		b = pair[1];
		Game.Press("DivTexture");
		Game.DragOnto(b, a);
		Assert.Contains("sound: incorrect", Game.Log.ToString());
		Assert.Equal("6", Game.Text("Text" + a.name));
		Assert.True(b);
	}

	[Fact]
	public void AResultOver100RemovesBothBubbles(){
		// In mode 2, merging 11 and 10 gives a result over 100, so both bubbles and a's label go
		// and the bubble count drops by two.
		GameObject[] pair = Game.Pair(2, 11, 10);
		GameObject a = pair[0], b = pair[1];
		BubbleNextTexture next = Game.Find("BubbleNext").GetComponent<BubbleNextTexture>();
		int count = next.numberOfBubbles;
		string label = "Text" + a.name;
		Game.DragOnto(b, a);
		Assert.False(a);
		Assert.False(b);
		Assert.Null(Game.Find(label));
		Assert.Equal(count - 2, next.numberOfBubbles);
	}

	[Fact]
	public void DraggingOutOfThePlayAreaDropsTheBubble(){
		MainLevel main = Game.Level(0, 9);
		GameObject b = Game.Bubble(2, 0, 0);
		// Drags the bubble to the screen point 360, 100; the bubble must come back to z of -1
		// within the play area's y range, deselected and without its Gui object.
		Player.Drag(Game.Pixel(b).x, Game.Pixel(b).y, 360, 100);
		Vector3 p = b.transform.position;
		Assert.Equal(-1, p.z);
		Assert.InRange(p.y, -7.3f, 0);
		Assert.True(b.renderer.enabled);
		Assert.False(main.flagSelectBubble);
		Assert.Null(Game.Find("Gui" + b.name));
	}

	[Fact]
	public void WithARecordSomeBubblesComeCoveredUntilTheyAreMerged(){
		GameObject covered = null;
		// Covering is drawn at random, so up to twenty levels are tried until a bubble has a
		// child.
		for(int i = 0; i < 20 && covered == null; i++){
			Game.Level(0, 9, 3);
			for(int k = 0; k < 8; k++) Player.Key(KeyCode.UpArrow);
			Player.Wait(0.4f);
			covered = Game.Bubbles().FirstOrDefault(g => g.transform.childCount > 0);
		}
		Assert.NotNull(covered);
		Assert.Equal(0, Game.Find("Text" + covered.name).guiText.color.a);
		// Every bubble is moved to 0, -5 first, so that only the covered bubble sits at -3, 0
		// under the dragged one at 3, 0.
		foreach(var g in Game.Bubbles()) Game.Place(g, 0, -5);
		Game.Place(covered, -3, 0);
		GameObject other = Game.Bubbles().First(g => g != covered);
		Game.Place(other, 3, 0);
		Game.DragOnto(other, covered);
		// The merge removes the cover child and makes the label fully opaque.
		Assert.Equal(0, covered.transform.childCount);
		Assert.Equal(1, Game.Find("Text" + covered.name).guiText.color.a);
	}
}
