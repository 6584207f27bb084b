/*
 * Counts app launches in PlayerPrefs under gameOpenCount and keeps Items.bestScore as the highest
 * score posted.
 */
using UnityEngine;

/// <summary>
/// 游戏服务控制器：记分牌
/// </summary>
public class GameServicesController : MonoBehaviour 
{
    bool isIOSAuthenticated;
    int openCount;
    string leaderBoardNameIOS = "com.lanbenex.insatiaio.highscore";

    private void Start() 
    {
        // The count defaults to 0, so the first launch stores 1.
        openCount = PlayerPrefs.GetInt("gameOpenCount", 0);
        openCount++;
        PlayerPrefs.SetInt("gameOpenCount", openCount);
    }

    void ProcessIOSAuthentication(bool a_success)
    {
        if (a_success)
        {
            isIOSAuthenticated = true;
        }
        else
        {
            isIOSAuthenticated = false;
        }
    }

    public void ShowLeaderboards()
    {
    }

    /// <summary>
    /// A lower or equal score leaves the stored best unchanged.
    /// </summary>
    public static void PostScoreToLeaderboard(int score)
    {
        if (score > Items.bestScore)
        {
             Items.bestScore = score;
        }
    }
}
