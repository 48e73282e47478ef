/*
 * Drives the game through the engine's host hooks with xUnit. Each test builds the scenes with
 * Program.Load, steps frames with chosen keys, and checks the game's static state, component
 * fields, and what was written to the captured standard output and error. Tiles are told apart by
 * their anchored position: lanes holds each key's x, in the same order as keys and Button1 to
 * Button4.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tests {

	static readonly string[] keys = { "f", "g", "h", "j" };
	static readonly float[] lanes = { -206, -71, 65, 198 };
	StringWriter output = new StringWriter (), log = new StringWriter ();

	/// <summary>
	/// GameController keeps life, speed, score and the tile list in static fields that outlive a
	/// test. Each test instance therefore resets them and swaps in fresh writers before rebuilding
	/// the scenes. Afterwards, output collects texts and notes, and log collects Debug.Log lines.
	/// </summary>
	public Tests () {
		GameController.life = 10;
		GameController.gameSpeed = 1f;
		GameController.gameover = false;
		GameController.score = 0;
		GameController.indicatorList.Clear ();
		Time.deltaTime = 1f / 60;
		Console.SetOut (output);
		Console.SetError (log);
		Program.Load ();
	}

	static T Find<T> () {
		return Application.running.OfType<T> ().Single ();
	}

	static void Frames (int n) {
		for (int i = 0; i < n; i++) {
			Application.Step ();
		}
	}

	static RectTransform[] Tiles () {
		return GameController.indicatorList.Select (ind => ind.transform as RectTransform).ToArray ();
	}

	/// <summary>
	/// Gives the lane index of the tile with the smallest y, found by matching its x against lanes.
	/// An x that is not in lanes gives -1.
	/// </summary>
	static int Lowest () {
		return Array.IndexOf (lanes, Tiles ().OrderBy (rt => rt.anchoredPosition.y).First ().anchoredPosition.x);
	}

	static void StartGame () {
		Application.LoadLevel ("Scene");
		Frames (2);
	}

	[Fact]
	public void IntroFadesInAndOutThenLoadsTheGame () {
		Application.LoadLevel ("Intro");
		CanvasGroup group = Find<fadeinout> ().canvasGroup;
		float[] alpha = new float[241];
		for (int i = 0; i < alpha.Length; i++) {
			Application.Step ();
			alpha[i] = group.alpha;
		}
		Assert.All (alpha.Take (29), a => Assert.Equal (0, a));
		Assert.True (alpha[59] > alpha[44] && alpha[44] > 0);
		Assert.Equal (1, alpha[140], 3);
		Assert.True (alpha[209] < alpha[179] && alpha[179] < 1);
		Assert.NotNull (Find<GameController> ());
	}

	[Fact]
	public void SetUpPlacesThirtyTwoTilesInTheirKeysLanes () {
		Color[] colours = { new Color (1f, 0.6039216f, 0.6039216f), new Color (0.9764706f, 1f, 0.7490196f), new Color (0.73333335f, 0.69803923f, 1f), new Color (1, 1, 1) };
		StartGame ();
		// The first logged line is taken as the tile order in key letters, lowest tile first. Tile
		// i is expected at y = 185 + 85·i, so the 32 tiles span 185 to 2820.
		string sequence = log.ToString ().Split ('\n')[0].Trim ();
		RectTransform[] tiles = Tiles ().OrderBy (rt => rt.anchoredPosition.y).ToArray ();
		Assert.Equal (32, tiles.Length);
		for (int i = 0; i < 32; i++) {
			int lane = Array.IndexOf (keys, sequence[i].ToString ());
			Assert.Equal (new Vector2 (lanes[lane], 185 + i * 85), tiles[i].anchoredPosition);
			Assert.Equal (colours[lane], tiles[i].GetComponent<Button> ().image.color);
		}
	}

	[Fact]
	public void RightKeyPlaysTheNoteScoresAndMovesTheTiles () {
		Color[] flashes = { new Color (0.2666666668f, 0, 0), new Color (0.2666666668f, 0.2666666668f, 0), new Color (0, 0, 0.2666666668f), new Color (0, 0.2666666668f, 0) };
		StartGame ();
		GameController controller = Find<GameController> ();
		// Life is set below 10 so that the hit's raise back to 10 shows.
		GameController.life = 9.5f;
		RectTransform[] tiles = Tiles ();
		float[] before = tiles.Select (rt => rt.anchoredPosition.y).ToArray ();
		int lane = Lowest ();
		Transform button = new[] { controller.Button1, controller.Button2, controller.Button3, controller.Button4 }[lane].transform;

		Application.Step (keys[lane]);
		Assert.Equal (1, GameController.score);
		Assert.Equal (10, GameController.life);
		Assert.Equal (1.5f, button.localScale.x);
		Assert.Equal (flashes[lane], Camera.main.backgroundColor);
		Frames (15);
		// A hit moves every tile down one 85 step, and the tile at 185 goes to the top slot: 185 +
		// 31 × 85 = 2820.
		Assert.Equal (before.Select (y => y == 185 ? 2820 : y - 85), tiles.Select (rt => rt.anchoredPosition.y));
		Assert.Equal (1, button.localScale.x);
		Assert.Equal (new Color (0, 0, 0), Camera.main.backgroundColor);

		for (int n = 0; n < 32; n++) {
			Application.Step (keys[Lowest ()]);
			Frames (3);
		}
		// Note objects have two- or three-letter names, so lines of that length are taken as the
		// played notes. That gives the first hit plus 32 more, matching the score of 33.
		string[] played = output.ToString ().Split ('\n').Where (l => l.Length == 2 || l.Length == 3).ToArray ();
		Assert.Equal ("c1 c1 c1 c1 d1 f1 e1 d1 g1 g1 g1 g1 g1 a1 e1 f1 d1 d1 d1 d1 d1 f1 e1 d1 c1 c2 b1 a1 g1 f1 e1 d1 c1", string.Join (" ", played));
		Assert.Equal (33, GameController.score);
	}

	[Fact]
	public void WrongKeyEndsTheGame () {
		StartGame ();
		Application.Step (keys[Lowest ()]);
		Frames (3);
		// (Lowest () + 1) % 4 is always a different lane, with lane 3 wrapping to 0, so this key
		// is wrong.
		Application.Step (keys[(Lowest () + 1) % 4]);
		Application.Step (keys[Lowest ()]);
		Application.Step ();
		Assert.True (GameController.gameover);
		Assert.Equal (1, GameController.score);
		Assert.Equal ("GAME OVER\nScore: 1", Find<gameover> ().GetComponent<Text> ().text);
	}

	[Fact]
	public void LifeBarDrainsEverFasterAfterTheFirstNote () {
		StartGame ();
		RectTransform bar = Find<LifeIndicator> ().transform as RectTransform;
		Frames (60);
		Assert.Equal (600, bar.sizeDelta.x);
		Application.Step (keys[Lowest ()]);
		float last = bar.sizeDelta.x, drop = 0;
		int frames = 0;
		for (; !GameController.gameover; frames++) {
			Application.Step ();
			// Each frame's drop must exceed the previous one; the first frame is compared against
			// 0.
			Assert.True (last - bar.sizeDelta.x > drop);
			drop = last - bar.sizeDelta.x;
			last = bar.sizeDelta.x;
		}
		Assert.InRange (frames, 270, 290);
		// At game over the width still equals 60 × life, as it did at the start: 60 × 10 = 600.
		Assert.Equal (60 * GameController.life, bar.sizeDelta.x);
	}
}
