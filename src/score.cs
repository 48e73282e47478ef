using UnityEngine;
using UnityEngine.UI;

public class score : MonoBehaviour {

	Text t;

	// Use this for initialization
	void Start () {
		t = GetComponent<Text> ();
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rebuilt every frame from the static score, so it never lags behind a hit.
		t.text = "Score: " + GameController.score;
	}
}
