using UnityEngine;

public class LifeIndicator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		RectTransform rt = transform as RectTransform;

		// Width is 60 per life point: 600 at the full 10, and 0 near game over.
		rt.sizeDelta = new Vector2 (60f * GameController.life, 30f);

	}
}
