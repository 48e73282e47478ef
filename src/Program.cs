/*
 * Builds the game's objects and drives its frames from standard input. Load registers the
 * Indicator prefab and the builders of the Intro and Scene levels. Main then loads Intro and steps
 * one frame roughly every sixtieth of a second, pressing at most one typed character per frame.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds what the game's scenes and its Indicator prefab hold, and plays frames with typed keys.
public static class Program {

	public static void Load () {
		GameObject indicator = new GameObject ("Indicator");
		indicator.AddComponent<Image> ();
		indicator.AddComponent<Button> ();
		indicator.AddComponent<Indicator> ();
		Resources.prefabs["Indicator"] = indicator;

		Application.levels["Intro"] = () => {
			GameObject intro = new GameObject ("Intro");
			intro.AddComponent<fadeinout> ().canvasGroup = intro.AddComponent<CanvasGroup> ();
		};

		Application.levels["Scene"] = () => {
			GameObject camera = new GameObject ("Main Camera");
			camera.AddComponent<Camera> ();
			camera.AddComponent<CameraBG> ();

			Canvas canvas = new GameObject ("Canvas").AddComponent<Canvas> ();
			GameObject f = Key ("F"), g = Key ("G"), h = Key ("H"), j = Key ("J");

			GameController gc = new GameObject ("GameController").AddComponent<GameController> ();
			gc.canvas = canvas;
			gc.Button1 = f;
			gc.Button2 = g;
			gc.Button3 = h;
			gc.Button4 = j;
			gc.C1Sound = Sound ("c1");
			gc.C1SharpSound = Sound ("c1s");
			gc.D1Sound = Sound ("d1");
			gc.D1SharpSound = Sound ("d1s");
			gc.E1Sound = Sound ("e1");
			gc.F1Sound = Sound ("f1");
			gc.F1SharpSound = Sound ("f1s");
			gc.G1Sound = Sound ("g1");
			gc.G1SharpSound = Sound ("g1s");
			gc.A1Sound = Sound ("a1");
			gc.A1SharpSound = Sound ("a1s");
			gc.B1Sound = Sound ("b1");
			gc.C2Sound = Sound ("c2");

			GameObject score = new GameObject ("Score");
			score.AddComponent<Text> ();
			score.AddComponent<score> ();

			GameObject over = new GameObject ("Game Over");
			over.AddComponent<Text> ();
			over.AddComponent<gameover> ();

			new GameObject ("Life").AddComponent<LifeIndicator> ();
		};
	}

	static GameObject Key (string name) {
		GameObject key = new GameObject (name);
		key.AddComponent<Image> ();
		key.AddComponent<ButtonScaler> ();
		return key;
	}

	/// <summary>
	/// Each sound object is named after its note, and AudioSource.Play prints that name, so
	/// standard output lists the notes in the order they are played.
	/// </summary>
	static AudioSource Sound (string note) {
		return new GameObject (note).AddComponent<AudioSource> ();
	}

	public static void Main () {
		// Load must come first. Building the prefab adds its Indicator to the running list, and
		// the LoadLevel that follows starts a fresh list without it.
		Load ();
		Application.LoadLevel ("Intro");
		// Every frame counts as exactly 1/60 s, whatever real time passes between steps.
		Time.deltaTime = 1f / 60;

		ConcurrentQueue<char> typed = new ConcurrentQueue<char> ();
		bool ended = false;
		// The reader blocks on standard input, so frames keep running while nothing is typed. At
		// the end of input it sets ended.
		Thread reader = new Thread (() => {
			int c;
			while ((c = Console.In.Read ()) >= 0) {
				typed.Enqueue ((char) c);
			}
			ended = true;
		});
		reader.IsBackground = true;
		reader.Start ();

		char key;
		// The loop runs until input has ended and every queued character has been stepped. Each
		// character, newline included, is the only key pressed in its own frame: typing "fg"
		// presses f in one frame and g in the next.
		while (!ended || !typed.IsEmpty) {
			if (typed.TryDequeue (out key)) {
				Application.Step (key.ToString ());
			} else {
				Application.Step ();
			}
			// 1000 / 60 is integer division, so frames are 16 ms apart rather than 16.67.
			Thread.Sleep (1000 / 60);
		}
	}
}
