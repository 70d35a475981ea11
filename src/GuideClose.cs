/*
 * Hides the assigned guide controller's panel when this object is clicked.
 */
using UnityEngine;

public class GuideClose : MonoBehaviour
{
    public GuideController controller;

    void OnMouseDown()
    {
        controller.Hide();
    }
}
