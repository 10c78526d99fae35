using UnityEngine;

using ChartboostSDK;
using System;

using BraviLix;

public class ADCVideoZone
{
    public ADCVideoZoneType zoneType;
    
    public string zoneId = string.Empty;
    
    public ADCVideoZone(string newZoneId, 
                        ADCVideoZoneType newVideoZoneType)
    {
        this.zoneId = newZoneId;
        this.zoneType = newVideoZoneType;
    }
}

public class Adcolony_insert : MonoBehaviour {

    string version = "1.0";
    string iOS_appId = "YOUR_ADCOLONY_APP_ID";
    string iOS_zoneId1 = "YOUR_ADCOLONY_ZONE_ID";
    string iOS_zoneId2 = "YOUR_ADCOLONY_ZONE_ID";

    string iOS_v4vcId = "YOUR_ADCOLONY_V4VC_ZONE_ID";

    bool paused = false;

    int currency  = 0;

    public String dataPath;

    public static Adcolony_insert ad_colony;

    void Start () {

        GlobalController.LoadGameEnvironment();

        dataPath = Application.persistentDataPath;
        
        // Static handle to the latest started instance; a second instance overwrites it.
        ad_colony = this;

        // Configure and communicate with AdColony 
        AdColony.OnVideoStarted = OnVideoStarted;
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
        
        // The ids passed here must match the zones queried later by availability checks.
        AdColony.Configure (version, iOS_appId, iOS_zoneId1, iOS_zoneId2, iOS_v4vcId);

        // The handlers are assigned again after Configure, so they stay set even if configuring
        // replaces them.
        AdColony.OnVideoStarted = OnVideoStarted;
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
        AdColony.OnV4VCResult = OnV4VCResult;


        Chartboost.init ("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");

    }
	
    void init()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

    public void  Watch_For_Coin()
    {
        ConsoleUI.Log("WatchForCoin start.");

        if (AdColony.IsVideoAvailable (iOS_zoneId1)) 
        {
            AdColony.ShowVideoAd(iOS_zoneId1);

            // Coins are granted and saved as soon as the video is asked to show, not on
            // completion, so a dismissed or failed video still pays 500.
            GlobalController.gameEnvManager.total_coin += 500;
            // Rewrites option.xml under the persistent data path captured in Start, so Start must
            // run before this method.
            GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");

            ConsoleUI.Log ("IsVideoAvailable id="+iOS_zoneId1);

        } 
        else 
        {
            ConsoleUI.Log ("IsVideoAvailable false id="+iOS_zoneId1);
        }

        // Checked independently of the plain video above, so one call may show a video and also
        // offer a rewarded one.
        if (AdColony.IsV4VCAvailable(iOS_v4vcId)) 
        {
            ConsoleUI.Log("IsV4VCAvailable "+iOS_v4vcId);

            // Ask user if they'd like to view an ad
            AdColony.OfferV4VC(true, iOS_v4vcId);
        } 
        else 
        {
            ConsoleUI.Log("IsV4VCAvailable false id="+iOS_v4vcId);
        }

        ConsoleUI.Log ("WatchForCoin end.");
    }


    public bool canPlayVieo()
    {
        return AdColony.IsVideoAvailable (iOS_zoneId1);
    }

    // Called to pause the game when video ads appear
    public void Pause() {

        paused = true;
    }
    // Called to resume the game when video ad is dismissed.
    public void Resume() {
        paused = false;
    }
    // Called when video ad begins playing.
    private void OnVideoStarted() {

        ConsoleUI.Log("On Video Started");

        Pause();
    }
    // Called when video ad has finished, or is dismissed by the user.
    private void OnVideoFinished(bool ad_was_shown) {

        ConsoleUI.Log("On Video Finished, and Ad was shown: " + ad_was_shown);
        Resume();
    }
    // Called when a V4VC ad is completed
    private void OnV4VCResult(bool success, string name, int amount) {

        if (success) {

            ConsoleUI.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);

            currency += amount;
        }
        else
        {
            ConsoleUI.Log("V4VC FAILED!");
        }
        
    }
    // Callback triggered when ad availability changes.
    private void OnAdAvailabilityChange(bool avail, string zone_id) {

        ConsoleUI.Log("Ad Availability Changed to available=" + avail + " In zone: " + zone_id);
        
    } 
}
