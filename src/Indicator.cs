using UnityEngine;

public class Indicator : MonoBehaviour {

	public Vector2 target;

	RectTransform rt;

	// Use this for initialization
	void Start () {
	
		// Registers for PlayNote to shift; target starts at the spawn position so the indicator
		// doesn't move.
		GameController.indicatorList.Add (this);
		rt = transform as RectTransform;

		target = rt.anchoredPosition;

	}
	
	// Update is called once per frame
	void Update () {

		if (Vector2.Distance (rt.anchoredPosition, target) > 2f) {
			// Moves at most 30 units per frame, so an 85-unit step takes 3 frames.
			rt.anchoredPosition = Vector2.MoveTowards (rt.anchoredPosition, target, 30f);
		}
	}
}
