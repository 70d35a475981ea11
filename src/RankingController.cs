/*
 * Shows and hides the ranking panel through animator triggers; Awake publishes the instance as
 * main.
 */
using UnityEngine;

public class RankingController : MonoBehaviour {

	public static RankingController main;
	public Animator animator;

	void Awake () {
		main = this;
	}

	public void Show () {
		animator.SetTrigger("show");
	}

	public void Hide () {
		animator.SetTrigger("hide");
	}
}
