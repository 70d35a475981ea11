/*
 * Loads the scene named in sceneName when this object is clicked, either through Transition.main
 * or directly, and does nothing when the name is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GotoScene : MonoBehaviour
{
    public string sceneName;
    public bool useSceneTransition;

    void OnMouseDown()
    {
        if (sceneName != string.Empty)
        {
            if (useSceneTransition)
            {
                Transition.main.Goto(sceneName);
            }
            else
            {
                SceneManager.LoadScene(sceneName);
            }
        }
    }
}
