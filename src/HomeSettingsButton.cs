/*
 * Clicking opens the home settings panel unless it is already showing.
 */
using UnityEngine;

public class HomeSettingsButton : MonoBehaviour
{
    void OnMouseDown()
    {
        if (!HomeSettingsController.show)
            HomeSettingsController.main.Show();
    }
}
