/*
 * Goto fires the show trigger, then a coroutine waits half a second so the animation plays before
 * the scene loads. The name is kept in a field because the coroutine is started by name, with no
 * arguments.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transition : MonoBehaviour
{
    public static Transition main;
    public Animator animator;

    private string sceneName;

    void Awake()
    {
        main = this;
    }

    public void Goto(string sceneName)
    {
        this.sceneName = sceneName;
        animator.SetTrigger("show");
        StartCoroutine("Load");
    }

    private IEnumerator Load()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(sceneName);
    }
}
