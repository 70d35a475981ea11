/*
 * Answers the review prompt on click, calling Yes or No per isYes.
 */
using UnityEngine;

public class ReviewControllerButton : MonoBehaviour {

	public bool isYes;

	void OnMouseDown () {
		if (isYes) {
			ReviewController.main.Yes();
		} else {
			ReviewController.main.No();
		}
	}
}
