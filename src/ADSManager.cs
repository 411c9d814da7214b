using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

 /// <summary>
 /// Reports the outcome of a rewarded video in loadingText. It grants no reward itself.
 /// </summary>
 public class ADSManager : MonoBehaviour {
	
	public Text loadingText;
	
	// Update is called once per frame
	void Update () {
		
	}
	
    public void ShowSimpleAd() {
        Advertisement.Show();
    }

    public void ShowRewardedAd()
    {
        // Set up options to notify the SDK of showing state changes
        var options = new ShowOptions { resultCallback = HandleShowResult };

        // Call the Show API to display a video ad
        Advertisement.Show("", options);
    }

    /// <summary>
    /// Only the three listed results change loadingText. loadingText must be assigned, or any of
    /// them throws.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                loadingText.text = "Shown";
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                loadingText.text = "Skipped";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                loadingText.text = "Failed";
                break;
        }
    }
}
