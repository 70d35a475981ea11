/*
 * Counts starts in PlayerPrefs and shows the review dialog when the count is a multiple of three
 * (3, 6, 9…) until the player accepts. Yes opens appLink, sets reviewed and hides the dialog; No
 * only hides it.
 */
using UnityEngine;

public class ReviewController : MonoBehaviour {

	public static ReviewController main;
	public static bool show;
	public static string appLink = "https://microbot.game/store";
	public GameObject root;

	void Awake () {
		main = this;
	}

	void Start () {
		int starts = PlayerPrefs.GetInt("starts") + 1;
		PlayerPrefs.SetInt("starts", starts);
		show = starts % 3 == 0 && PlayerPrefs.GetInt("reviewed") == 0;
		root.SetActive(show);
	}

	public void Yes () {
		Application.OpenURL(appLink);
		PlayerPrefs.SetInt("reviewed", 1);
		No();
	}

	public void No () {
		root.SetActive(false);
		show = false;
	}
}
