/*
 * Fires one bullet per turn from its own position toward the tapped world point, as its child.
 * Taps are ignored while a bullet flies, while the guide shows, or while stepEnd is not zero. Once
 * no child remains, Update clears the flag and ends the turn through MapGenerator.StepEnd.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController main;
    public Bullet bullet;

    private bool fired;

    void Awake()
    {
        main = this;
    }

    void OnMouseDown()
    {
        if (GuideController.show || fired || MapGenerator.stepEnd != 0)
            return;

        fired = true;
        Bullet tmp = Instantiate(bullet);
        tmp.transform.parent = transform;
        Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        tmp.Fire(transform.position, target - transform.position);
    }

    void Update()
    {
        if (fired && transform.childCount == 0)
        {
            fired = false;
            MapGenerator.main.StepEnd();
        }
    }
}
