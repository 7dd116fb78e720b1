/*
 * Connects the game to Google Play Games through Unity's Social API. Start activates the platform
 * and signs the player in, and the public methods show the leaderboard or achievements UI and
 * report scores and achievement progress. Each platform call returns its result through a
 * callback, and here those callbacks only log or check the result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GameCenter : MonoBehaviour
{
	#region Events

	private static System.Action<bool> OnAuthenticated;
	private static System.Action<bool> OnScoreSubmited;
	private static System.Action<bool> OnLeaderboardShow;
	private static System.Action<bool> OnAllLeaderboardShow;
	private static System.Action<bool> OnAchievementsShow;

	#endregion

	[HideInInspector]
	private string leaderboardId = "LEADERBOARD_ID_PLACEHOLDER";
	private string[] missionIdList = new string[5];
    private long[] missionScore = new long[5];

    /// <summary>
    /// Activating Play Games makes it the platform behind Social, so it comes before the sign-in
    /// call.
    /// </summary>
    void Start () {

        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
        Debug.Log("Trying to sign in");
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("Sign in - Success");
            }
            else
            {
                Debug.Log("Sign in - Failed");
            }
        });
 
		DefineAchievements ();
    }

	void DefineAchievements () {
	}
		
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Social.LoadAchievements(ProcessLoadedAchievements);
        }
        else
        {
        }
    }

    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        if (achievements.Length == 0)
        {
        }

        // Reports Achievement01 as fully complete whatever the loaded list contains.
        Social.ReportProgress("Achievement01", 100.0, result => {
            if (result)
            {
            }
        });
    }

    public void ReportAcheivement(string name, float percentage)
    {
        // Progress is a percentage, where 100 completes the achievement.
        Social.ReportProgress(name, percentage, result =>
        {
            if (result)
            {
            }
        });
    }

    public void Acheivement()
    {
        Social.ShowAchievementsUI();
    }

	/// <summary>
	/// Shows the leaderboard.
	/// </summary>
	public void ShowLeaderboard()
	{
        // When the player is not signed in, this tries to sign in first and opens the leaderboard
        // only if that succeeds; a failed sign-in is only logged.
        if (Social.localUser.authenticated)
        {
            Debug.Log("Authenticated");
            Social.ShowLeaderboardUI();
        }
        else
        {
            Debug.Log("Trying to sign in");
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Debug.Log("Sign in - Success");
                    Social.ShowLeaderboardUI();
                }
                else
                {
                    Debug.Log("Sign in - Failed");
                }
            });
        }
	}

	public void ReportScore(long score)
	{					
        // The score goes to the leaderboard named by leaderboardId; the callback only logs whether
        // the upload succeeded.
        Social.ReportScore(score, leaderboardId, success =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
	}

	private void CheckAchievements(long score) {

		// Every mission whose threshold the score reaches is reported, not just the highest; with
		// thresholds 10, 50 and 100, a score of 60 reports the first two.
		for (int i = missionScore.Length-1; i >= 0; i--) {
			if (score >= missionScore[i]) {
				ReportAcheivement(missionIdList[i], 100f);
			}
		}
	}
}
