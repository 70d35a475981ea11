/*
 * Builds a vertical column of copies of one building prefab as children of this object and scrolls
 * it as a parallax layer that follows the main camera upward. Generate clears the old children and
 * stacks copies around this object until they cover the camera's orthographic half-height. It adds
 * one spare copy on top and records the threshold upper and the camera's height. Update then moves
 * the column by the camera's per-frame rise minus a fixed drift, scaled by depth, and lifts it one
 * building height whenever the camera passes upper.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public GameObject building;

    public float buildingHeight;
    public float depthMultiplier;
    public float movement;

    private float upper;
    private float lastCameraY;
    /// <summary>
    /// Starts true so Update does nothing until Generate has recorded lastCameraY and upper.
    /// </summary>
    private bool busy = true;

    private void Start()
    {
        Generate();
    }

    public void Generate()
    {
        busy = true;

        // Destroy is deferred until the end of the frame, so childCount and the child indices stay
        // fixed while this loop runs.
        for (int i = 0; i < transform.childCount; i++)
            Destroy(transform.GetChild(i).gameObject);
        
        GameObject tmp = Instantiate(building);
        tmp.transform.position = transform.position;
        tmp.transform.parent = transform;

        Vector3 position;
        int cnt = 0;
        // Example: buildingHeight 4 and orthographic size 5 give one pass (2 < 5, then 6 is not),
        // so copies sit at y -4 and 4 around the central one, and the spare goes at 8.
        while (buildingHeight * (cnt + 0.5f) < Camera.main.orthographicSize)
        {
            cnt++;

            tmp = Instantiate(building);
            tmp.transform.position = transform.position;
            tmp.transform.parent = transform;
            position = tmp.transform.position;
            position.y = -cnt * buildingHeight;
            tmp.transform.position = position;

            tmp = Instantiate(building);
            tmp.transform.position = transform.position;
            tmp.transform.parent = transform;
            position = tmp.transform.position;
            position.y = cnt * buildingHeight;
            tmp.transform.position = position;
        }

        // With those numbers upper is 5 - 0.5 * 4 = 3, the camera height at which the column must
        // shift.
        upper = Camera.main.orthographicSize - (cnt - 0.5f) * buildingHeight;

        tmp = Instantiate(building);
        tmp.transform.position = transform.position;
        tmp.transform.parent = transform;
        position = tmp.transform.position;
        position.y = (cnt + 1) * buildingHeight;
        tmp.transform.position = position;

        lastCameraY = Camera.main.transform.position.y;
        busy = false;
    }

    private void Update()
    {
        if (busy)
            return;

        // movement is subtracted once per frame, not scaled by time, so the layer moves by
        // -movement * depthMultiplier each frame even when the camera is still.
        float distance = (Camera.main.transform.position.y - lastCameraY - movement) * depthMultiplier;

        Vector3 position = transform.position;
        position.y += distance;
        transform.position = position;

        // upper moves together with the column so the wrap threshold stays tied to the buildings.
        upper += distance;
        lastCameraY = Camera.main.transform.position.y;

        // Shifting by exactly one buildingHeight keeps the repeated copies aligned, and the spare
        // copy on top fills the new space; at most one shift happens per frame.
        if (Camera.main.transform.position.y > upper)
        {
            position = transform.position;
            position.y += buildingHeight;
            transform.position = position;

            upper += buildingHeight;
        }
    }
}
