/*
 * The restart dialog: Show and No fire the animator's show and hide triggers, and Yes reloads the
 * current scene through Transition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartController : MonoBehaviour {

	public static RestartController main;
	public Animator animator;

	void Awake () {
		main = this;
	}

	public void Show () {
		animator.SetTrigger("show");
	}

	public void No () {
		animator.SetTrigger("hide");
	}

	public void Yes () {
		Transition.main.Goto(SceneManager.GetActiveScene().name);
	}
}
