/*
 * Shows a top-five list for the running round, refreshed once per second from
 * GameManager.allPlayers. Scores are copied into a reused PlayerInfo list of size enemyCount + 1
 * and sorted highest first. The human's 1-based rank is kept in playerRank, and its row is drawn
 * in color without a score.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

//单个参与者信息(name,score,player为true)
public class PlayerInfo: System.IComparable<PlayerInfo>
{
    public string username;
    public int score;
    public bool isPlayer;

    public PlayerInfo()
    {

    }

    public PlayerInfo(string username, int score,bool isPlayer)
    {
        this.username = username;
        this.score = score;
        this.isPlayer = isPlayer;
    }

    public int CompareTo(PlayerInfo other)
    {
        // Compares other against this, so List.Sort orders by descending score; scores 9 and 5
        // sort as 9 then 5.
        return other.score.CompareTo(score);
    }
}

/// <summary>
/// 记分牌管理器
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
    public Text leaderList;
    private List<PlayerInfo> playerList;
    private StringBuilder sb;
    private float updateTime = 1.0f;
    public int playerRank;

    // Start is called before the first frame update
    void Start()
    {
        playerList = new List<PlayerInfo>();
        // Entries are reused on every refresh, so allPlayers must never hold more than enemyCount
        // + 1 players, or the copy loop indexes past the end.
        for (int i = 0; i < GameManager.enemyCount + 1; i++)
        {
            playerList.Add(new PlayerInfo());
        }
        sb = new StringBuilder();
        playerRank = GameManager.enemyCount + 1;
    }

    public void MyUpdate()
    {
        if (GameManager.instance.gameState != GameState.InGame)
            return;

        if (GameManager.instance.allPlayers.Count <= 1)
            return;

        updateTime -= Time.deltaTime;
        if (updateTime <= 0)
        {
            updateTime = 1.0f;
            List<Player> players = GameManager.instance.allPlayers;
            sb.Remove(0, sb.Length);

            for (int i = 0; i < players.Count; i++)
            {
                playerList[i].username = players[i].name;
                playerList[i].score = players[i].score;
                if (players[i].IsPlayer())
                {
                    playerList[i].isPlayer = true;
                }
                else
                {
                    playerList[i].isPlayer = false;
                }
            }

            playerList.Sort();
            // FindIndex returns -1 when no entry is flagged as the human, which makes playerRank
            // 0.
            playerRank = playerList.FindIndex(p => p.isPlayer) + 1;
            for (int i = 0; i < 5; i++)
            {
                if (playerList[i].isPlayer)
                {
                    sb.AppendLine("<color=#DE4D4EFF>" + playerList[i].username + "</color>");
                }
                else
                {
                    sb.AppendLine(playerList[i].username + " " + playerList[i].score);
                }
            }

            leaderList.text = sb.ToString(); // StringBuilder to string
        }
    }
}
