using UnityEngine;
using UnityEngine.UI;

public class gameover : MonoBehaviour {

	Text t;

	// Use this for initialization
	void Start () {
		t = GetComponent<Text> ();
	
	}
	
	// Update is called once per frame
	void Update () {

		// Polls the static flag every frame; the text stays empty while playing.
		if (GameController.gameover) {
			t.text = "GAME OVER\nScore: " + GameController.score;
		} else {
			t.text = string.Empty;
		}
	
	}
}
