/*
 * Chooses on start between a share-to-play panel and a one-time guide, keeping its state in
 * PlayerPrefs. Check saves the current tick count on the first run; once a day has passed or the
 * player has shared or supported, the share panel is hidden and the guide is shown unless it was
 * dismissed. The static show flag follows whichever panel is open.
 */
using UnityEngine;

public class GuideController : MonoBehaviour
{
    public static GuideController main;
    public static bool show;
    public GameObject root;
    public GameObject shareToPlay;
    /// <summary>
    /// DateTime ticks are 100 nanoseconds, so ten million make one second.
    /// </summary>
    private long ticksPerSecond = 10000000;

    void Awake()
    {
        main = this;
    }

    // Use this for initialization
    void Start()
    {
        Check();
    }

    public void Check()
    {
        if (shareToPlay != null)
        {
            string dateString = PlayerPrefs.GetString("time mark");
            long dateNum = System.DateTime.Now.Ticks;

            if (dateString == string.Empty)
            {
                PlayerPrefs.SetString("time mark", dateNum.ToString());
            }
            else
            {
                dateNum = dateNum - long.Parse(dateString);

                Debug.Log("Second passed: " + Mathf.Floor(dateNum / ticksPerSecond));
                Debug.Log("Second to go: " + Mathf.Floor((86400 * ticksPerSecond - dateNum) / ticksPerSecond));
                
                // 86400 seconds is one day; for example, a mark 90000 seconds old passes this test
                // and drops the share requirement.
                if (dateNum > 86400 * ticksPerSecond)
                {
                    shareToPlay.SetActive(false);
                    show = false;
                    ShowGuide();
                    return;
                }
            }

            if (!CheckShared())
            {
                shareToPlay.SetActive(true);
                show = true;

            }
            else
            {
                shareToPlay.SetActive(false);
                show = false;
                ShowGuide();
            }
        }
        else
        {
            ShowGuide();
        }
    }

    private void ShowGuide()
    {
        // Zero, the default for a missing key, means Hide has not yet been called.
        int show = PlayerPrefs.GetInt("show guide");
        if (show == 0)
        {	
            root.SetActive(true);
            GuideController.show = true;
        }
    }

    public void Hide()
    {
        // Storing 1 stops ShowGuide from reopening the guide on later runs.
        PlayerPrefs.SetInt("show guide", 1);
        root.SetActive(false);
        GuideController.show = false;
    }

    private bool CheckShared()
    {
        int supported = PlayerPrefs.GetInt("supported");
        if (supported == 1)
            return true;

        int share = PlayerPrefs.GetInt("share to play");
        if (share == 1)
            return true;

        return false;
    }
}
