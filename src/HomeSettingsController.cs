/*
 * Drives the home settings panel through animator triggers, with the static show flag recording
 * whether it is open. A remove-ads purchase is started through Purchaser, and once it completes,
 * and on every later start, the ads button is destroyed and the rate button is moved to x = 0.
 */
using UnityEngine;

public class HomeSettingsController : MonoBehaviour
{
    public static HomeSettingsController main;
    public static bool show;
    public Animator animator;
    public GameObject adsButton;
    public Transform rateButton;

    void Awake()
    {
        main = this;
    }

    // Use this for initialization
    void Start()
    {
        int removed = PlayerPrefs.GetInt("Ads Removed");
        if (removed == 1)
        {
            RemoveAdsButton();
        }
    }

    public void Show()
    {
        show = true;
        animator.SetTrigger("show");
    }

    public void Hide()
    {
        show = false;
        animator.SetTrigger("hide");
    }

    public void RemoveAds()
    {
        Purchaser.main.controller.InitiatePurchase(Purchaser.productRemoveAds);
    }

    public void RemoveAdsComplete()
    {
        // Saving the flag lets Start remove the button again on each later load.
        PlayerPrefs.SetInt("Ads Removed", 1);
        RemoveAdsButton();
    }

    private void RemoveAdsButton()
    {
        Destroy(adsButton);
        Vector3 pos = rateButton.position;
        pos.x = 0;
        rateButton.position = pos;
    }
}
