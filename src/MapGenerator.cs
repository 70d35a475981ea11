/*
 * Ends a turn: stepEnd is set to the child count before each child's StepEnd runs, so the
 * countdown each Block makes inside the loop lands on it. GameController fires again only at zero,
 * and Awake resets the static count, which outlives a scene load.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public static MapGenerator main;
    public static int stepEnd;

    public GameObject block;
    public Transform effectContainer;
    public Vector2 startPoint;
    public float size;
    public int length;
    public int blockHP;

    void Awake()
    {
        main = this;
        stepEnd = 0;
    }

    public void StepEnd()
    {
        int count = transform.childCount;
        stepEnd = count;

        for (int i = 0; i < count; i++)
            transform.GetChild(i).GetComponent<Block>().StepEnd();
    }
}
