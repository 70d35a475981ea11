/*
 * Opens the restart dialog on click, unless the review prompt is showing.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {
	
	void OnMouseDown () {
		if (ReviewController.show) {
			return;
		}
		RestartController.main.Show();
	}
}
