using UnityEngine;

public class fadeinout : MonoBehaviour {

	public CanvasGroup canvasGroup;

	private float progress = 0;

	// Use this for initialization
	void Start () {

		canvasGroup.alpha = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

		// Timeline: fade in over 0.5–1.5 s, hold until 2.5 s, fade out by 3.5 s, then load at 4 s.
		progress += Time.deltaTime;

		if (progress > 0.5f) {
			canvasGroup.alpha = Mathf.Min (progress - 0.5f, 1);
		}


		if (progress > 2.5f) {
			canvasGroup.alpha  = Mathf.Max (0, 1f - (progress - 2.5f));
		}


		if (progress > 4f) {
			Application.LoadLevel ("Scene");
		}

	}
}
