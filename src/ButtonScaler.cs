using UnityEngine;

public class ButtonScaler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Eases back from the 1.5 set on a key press to 1, by 0.05 per frame (10 frames).
		if (transform.localScale.x > 1f) {
			transform.localScale = Vector3.one * Mathf.Max (1f, transform.localScale.x - 0.05f);
		}
	}
}
