/*
 * Clicking closes the home settings panel only while it is showing.
 */
using UnityEngine;

public class HomeSettingsClose : MonoBehaviour
{
    void OnMouseDown()
    {
        if (HomeSettingsController.show)
            HomeSettingsController.main.Hide();
    }
}
