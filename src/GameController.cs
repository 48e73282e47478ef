/*
 * Runs a key-tapping music game. Start builds a fixed 32-note song, pairs each note with a random
 * key from f, g, h or j, and stacks one colored indicator per note in that key's column. Each
 * frame, Update drains life and checks the four keys. The key expected at nextPointer plays its
 * note, scores, tints the background and scrolls the indicators, while any other of the four keys
 * ends the game. The static life, score, gameover and indicatorList fields are shared with the HUD
 * and Indicator scripts, and each Indicator adds itself to indicatorList in its own Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public AudioSource C1Sound;
	public AudioSource C1SharpSound;
	public AudioSource D1Sound;
	public AudioSource D1SharpSound;
	public AudioSource E1Sound;
	public AudioSource F1Sound;
	public AudioSource F1SharpSound;
	public AudioSource G1Sound;
	public AudioSource G1SharpSound;
	public AudioSource A1Sound;
	public AudioSource A1SharpSound;
	public AudioSource B1Sound;
	public AudioSource C2Sound;

	public Canvas canvas;

	public GameObject Button1;
	public GameObject Button2;
	public GameObject Button3;
	public GameObject Button4;

	List<string> song = new List<string>();
	List<string> charSequence = new List<string>();
	public static List<Indicator> indicatorList = new List<Indicator> ();

	/// <summary>
	/// Starts at 10, gains 1 per correct key capped at 10, and drains by deltaTime times gameSpeed.
	/// LifeIndicator draws it 60 units wide per point, so full life is 600 wide.
	/// </summary>
	public static float life = 10;
	public static float gameSpeed = 1f;
	public static bool gameover = false;

	public static int score = 0;

	/// <summary>
	/// Index into both song and charSequence. It wraps to 0 after the last note, so the song
	/// repeats with the same key sequence.
	/// </summary>
	private int nextPointer = 0;

	private bool started = false;

	void Start(){


		song.Add ("c1");
		song.Add ("c1");
		song.Add ("c1");
		song.Add ("c1");
		song.Add ("d1");
		song.Add ("f1");
		song.Add ("e1");
		song.Add ("d1");
		song.Add ("g1");
		song.Add ("g1");
		song.Add ("g1");
		song.Add ("g1");
		song.Add ("g1");
		song.Add ("a1");
		song.Add ("e1");
		song.Add ("f1");
		song.Add ("d1");
		song.Add ("d1");
		song.Add ("d1");
		song.Add ("d1");
		song.Add ("d1");
		song.Add ("f1");
		song.Add ("e1");
		song.Add ("d1");
		song.Add ("c1");
		song.Add ("c2");
		song.Add ("b1");
		song.Add ("a1");
		song.Add ("g1");
		song.Add ("f1");
		song.Add ("e1");
		song.Add ("d1");

		string[] keys = new string[]{ "f", "g", "h", "j" };

		for(int i = 0; i < song.Count; i++){

			// Each note's key is drawn independently, so the key sequence differs on every run.
			charSequence.Add(keys[Random.Range(0, keys.Length)]);

			GameObject ind = Instantiate (Resources.Load<GameObject> ("Indicator"));
			Button indBtn = ind.GetComponent<Button> ();

			ind.transform.SetParent (canvas.gameObject.transform);

			switch (charSequence[i]) {
			case "f":
				// Note i sits at y = 100 + (i + 1) * 85, so note 0 is at 185 and note 1 at 270.
				// The 85 step equals the shift PlayNote applies per hit.
				ind.GetComponent<RectTransform>().anchoredPosition = new Vector2(-206, 100 + (i + 1)*85);
				indBtn.image.color = new Color(1f, 0.6039216f, 0.6039216f);
				break;
			case "g":
				ind.GetComponent<RectTransform>().anchoredPosition = new Vector2(-71, 100 + (i + 1)*85);
				indBtn.image.color = new Color(0.9764706f, 1f, 0.7490196f);
				break;
			case "h":
				ind.GetComponent<RectTransform>().anchoredPosition = new Vector2(65, 100 + (i + 1)*85);
				indBtn.image.color = new Color(0.73333335f, 0.69803923f, 1f);
				break;
			case "j":
				ind.GetComponent<RectTransform>().anchoredPosition = new Vector2(198, 100 + (i + 1)*85);
				break;
			}

		}

	}

	void Update(){


		if(gameover){
			return;
		}


		// Life does not drain until the first correct key, so the player can wait before starting.
		if (started) {
			life -= Time.deltaTime * gameSpeed;
			// Speed rises by 0.5 per second of play, so after 10 seconds the drain runs at 6 life
			// per second.
			gameSpeed += Time.deltaTime * 0.5f;
		}

		if (life < 0) {
			GameOver ();
		}

		string s = string.Empty;

		foreach(string str in charSequence){
			s += str;
		}

		Debug.Log (s);

		// The four key blocks differ only in button, expected key and color channel. The button
		// pops to 1.5 and ButtonScaler shrinks it back, while the added color is faded out by
		// CameraBG.
		if (Input.GetKeyDown ("f")) {
			Button1.transform.localScale = Vector3.one * 1.5f;
			if (charSequence [nextPointer] == "f") {
				string note = song [nextPointer];
				PlayNote (note);
				nextPointer++;
				if (nextPointer >= song.Count) {
					nextPointer = 0;
				}
				score++;

				started = true;

				Color cl = Camera.main.backgroundColor;
				cl.r = cl.r + 0.2666666668f;
				Camera.main.backgroundColor = cl;
					
			}

			else {
				// After this, the early return at the top of Update stops all later input.
				GameOver ();
			}

		}

		if (Input.GetKeyDown ("g")) {
			Button2.transform.localScale = Vector3.one * 1.5f;
			if (charSequence [nextPointer] == "g") {
				string note = song [nextPointer];
				PlayNote (note);
				nextPointer++;
				if (nextPointer >= song.Count) {
					nextPointer = 0;
				}
				score++;

				started = true;

				Color cl = Camera.main.backgroundColor;
				cl.r = cl.r + 0.2666666668f;
				cl.g = cl.g + 0.2666666668f;
				Camera.main.backgroundColor = cl;
					
			}

			else {
				GameOver ();
			}
		}

		if (Input.GetKeyDown ("h")) {
			Button3.transform.localScale = Vector3.one * 1.5f;
			if (charSequence [nextPointer] == "h") {
				string note = song [nextPointer];
				PlayNote (note);
				nextPointer++;
				if (nextPointer >= song.Count) {
					nextPointer = 0;
				}
				score++;

				started = true;

				Color cl = Camera.main.backgroundColor;
				cl.b = cl.b + 0.2666666668f;
				Camera.main.backgroundColor = cl;
					
			}

			else {
				GameOver ();
			}
		}

		if (Input.GetKeyDown ("j")) {
			Button4.transform.localScale = Vector3.one * 1.5f;
			if (charSequence [nextPointer] == "j") {
				string note = song [nextPointer];
				PlayNote (note);
				nextPointer++;
				if (nextPointer >= song.Count) {
					nextPointer = 0;
				}
				score++;

				started = true;

				Color cl = Camera.main.backgroundColor;
				cl.g = cl.g + 0.2666666668f;
				Camera.main.backgroundColor = cl;
					
			}

			else {
				GameOver ();
			}
		}

	}

	/// <summary>
	/// Each correct note restores one life point and moves every registered indicator one slot
	/// down.
	/// </summary>
	public void PlayNote(string n){
		life += 1f;
		life = Mathf.Min (life, 10);


		foreach (Indicator ind in indicatorList) {
			
			Debug.Log ("hi" + indicatorList.Count);

			RectTransform rt = ind.transform as RectTransform;

			ind.target = rt.anchoredPosition + Vector2.up * -85;

			// An indicator leaving the bottom slot (185 to 100) jumps to 100 + 32 * 85 = 2820,
			// which is the top slot of the last note.
			if (ind.target.y < 102) {
				ind.target = new Vector2 (rt.anchoredPosition.x, 100 + song.Count * 85);
				rt.anchoredPosition = new Vector2 (rt.anchoredPosition.x, 100 + song.Count * 85);
			}

		}

		// Names that match no case play nothing.
		switch (n) {

		case "c1":
			C1Sound.Play ();
			break;

		case "c1s":
			C1SharpSound.Play ();
			break;

		case "d1":
			D1Sound.Play ();
			break;

		case "d1s":
			D1SharpSound.Play ();
			break;

		case "e1":
			E1Sound.Play ();
			break;

		case "f1":
			F1Sound.Play ();
			break;

		case "f1s":
			F1SharpSound.Play ();
			break;

		case "g1":
			G1Sound.Play ();
			break;

		case "g1s":
			G1SharpSound.Play ();
			break;

		case "a1":
			A1Sound.Play ();
			break;

		case "a1s":
			A1SharpSound.Play ();
			break;

		case "b1":
			B1Sound.Play ();
			break;

		case "c2":
			C2Sound.Play ();
			break;

		}

	}
		


	/// <summary>
	/// Only sets the flag, which Update and the gameover text both read.
	/// </summary>
	public void GameOver(){

		gameover = true;

		Debug.Log ("Game Over");



	}

}
