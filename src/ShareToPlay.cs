/*
 * Shares the app link on Facebook and, once a post is confirmed, marks the share in PlayerPrefs
 * and rechecks the guide. A click sets a flag that Update consumes: it initializes the SDK when
 * needed. The init callback sets a login flag, and a later Update logs in with publish permission
 * before sharing.
 */
using System;

using System.Collections.Generic;
using UnityEngine;

using Facebook.Unity;

public class ShareToPlay : MonoBehaviour {

	bool fbInitTrigger = false;
	bool fbLoginTrigger = false;

	void LoginComplete () {
		FB.ShareLink(
			new Uri(ReviewController.appLink),
			"Microbot on iOS and Android",
			"Completely New Strategy Bouncing Bullet Game",
			null, // photoURI
			ShareCallBack
		);
	}

	void ShareCallBack(IShareResult result) {
		bool posted = (bool)result.ResultDictionary["posted"];
		if (posted) {
			PlayerPrefs.SetInt("share to play", 1);
			GuideController.main.Check();
		}
		Debug.Log("Share Result:\n" + result.RawResult);
		Debug.Log("Posted:\n" + posted);
	}

	void OnMouseDown () {
		if (!FB.IsLoggedIn) {
			fbInitTrigger = true;
		} else {
			LoginComplete();
		}
	}

	void Update () {
		// Each flag is cleared before it is acted on, so one click leads to one SDK step.
		if (fbInitTrigger) {
			fbInitTrigger = false;
			if (FB.IsInitialized) {
				fbLoginTrigger = true;
			} else {
				FB.Init(OnInitComplete, OnHideUnity);
			}
		}

		if (fbLoginTrigger) {
			fbLoginTrigger = false;
			if (FB.IsLoggedIn) {
				LoginComplete();
			} else {
				var perms = new List<string>(){"publish_actions"};
				FB.LogInWithPublishPermissions(perms, HandleResult);
			}
		}
	}

	void OnInitComplete() {
		fbLoginTrigger = true;
	}

	void OnHideUnity(bool isGameShown) {
	}

    void HandleResult(IResult result)
    {
        if (result == null)
        {
            Debug.Log("Login return null in Ranking Controller");
            return;
        }

        string accessToken;
        result.ResultDictionary.TryGetValue("access_token", out accessToken);
        // A missing token counts as a failed or cancelled login, so no share follows.
        if (accessToken == null)
        {
            Debug.Log("Login return error in Ranking Controller");
            return;
        }
		LoginComplete();
    }

}
