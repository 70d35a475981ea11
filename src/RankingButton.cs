/*
 * Clicking this object opens the ranking view through the shared RankingController.
 */
using UnityEngine;

public class RankingButton : MonoBehaviour {

	void OnMouseDown () {
		RankingController.main.Show();
	}
}
