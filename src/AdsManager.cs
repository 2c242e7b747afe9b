/*
 * Signs the player in to Google Play Games and reports scores to a leaderboard, and shows Unity
 * ads. Awake sets the static instance, activates the Play Games platform and starts an
 * asynchronous sign-in whose result lands in _connection. SaveScore reports a score only when
 * signed in. VideoIsReady and ShowRewardVideoAd work on the placement in zoneId, and
 * HandleShowResult passes the outcome to GameMenu_Controller's reward handlers.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class AdsManager : MonoBehaviour
{
    //static fields
    public static AdsManager instance;
    /// <summary>
    /// Starts false and is set only by the sign-in callback in Awake, so a score sent before
    /// sign-in finishes goes to the failure message.
    /// </summary>
    public bool _connection;
    //Fields
    public string zoneId;

    void Awake()
    {
        instance = this;
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        // Sign-in answers through the callback, which may run after Awake returns; the platform
        // setup above has to come first so that Social.Active is the Play Games platform when
        // Authenticate is called.
        Social.Active.Authenticate(Social.localUser, (bool success) =>
        {
            if (!success)
            {
                Debug.Log("Faild To Login Google !!!");
                _connection = false;
                return;
            }
            _connection = true;
        });
    }

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    public void SaveScore(float score)
    {
        // The float score is cast to long, which drops the fraction, so 123.9 is reported as 123.
        // Message box 4 covers both a failed report and no sign-in, and 5 is shown on success.
        if (_connection)
            Social.ReportScore((long)score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
            {
                if (!success)
                {
                    MainMenu_Controller.instance.MessageBox(4);
                    return;
                }
                MainMenu_Controller.instance.MessageBox(5);
            
            });
        else
            MainMenu_Controller.instance.MessageBox(4);
    }

    private void RequestRewardBasedVideo()
    {
    }

    private void RequestInterstitial()
    {

    }

    public void ShowLeaderboard()
    {
        Social.Active.ShowLeaderboardUI();
    }

    public void ShowAD()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public bool VideoIsReady()
    {
        if (Advertisement.IsReady(zoneId))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ShowRewardVideoAd()
    {
        // Unity Advertisements passes the result to HandleShowResult once the ad closes.
        var options = new ShowOptions { resultCallback = HandleShowResult };

        Advertisement.Show(zoneId, options);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded.");
                GameMenu_Controller.instance.OnRewardSuccess();
                break;
            case ShowResult.Skipped:
                GameMenu_Controller.instance.OnRewardCancel();
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                GameMenu_Controller.instance.OnRewardFail();
                Debug.LogError("Video failed to show.");
                break;
        }
    }

}
