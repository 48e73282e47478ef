using UnityEngine;

public class CameraBG : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Fades the background toward black by 0.02 per channel each frame, undoing the
		// brightening from correct key presses.
		Color originalColor = Camera.main.backgroundColor;

		originalColor.r = Mathf.Max (0, originalColor.r - 0.02f);
		originalColor.g = Mathf.Max (0, originalColor.g - 0.02f);
		originalColor.b = Mathf.Max (0, originalColor.b - 0.02f);

		Camera.main.backgroundColor = originalColor;
	}
}
