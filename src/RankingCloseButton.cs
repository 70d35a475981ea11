/*
 * Clicking this object hides the ranking view through the shared RankingController.
 */
using UnityEngine;

public class RankingCloseButton : MonoBehaviour {

	void OnMouseDown () {
		RankingController.main.Hide();
	}
}
