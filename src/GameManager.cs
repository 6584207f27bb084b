/*
 * Runs a snake arena round, keeping the human and every AI Player in allPlayers. Each frame Update
 * moves the living players, aligns heads and name labels, hands the list to CollisionSystem, then
 * handles deaths. A dead AI is replaced at once, while the human's first death opens the revive
 * popup and a later one starts the GameOver coroutine. StartGame and OnRevive build the human the
 * same way and set the state to InGame. OnCancelRevive also leads to GameOver, which saves the
 * best score and shows the end-game UI after three seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Awake sets MainMenu, StartGame and OnRevive set InGame, and the GameOver coroutine sets
/// GameOver; the human update and the leaderboard run only in InGame.
/// </summary>
public enum GameState 
{
    MainMenu,
    InGame,
    GameOver
}

[Serializable]
public class GameManager : MonoBehaviour
{
    public Camera myCamera;
    public Transform nameCanvas; //playername 转换
    public GameObject nameTxtPrefab; //playername预制件
    public static GameManager instance; //自己
    public GameState gameState;
    public Transform playerTransform;
    public List<Player> allPlayers; //全部的头
    public List<GameObj> allDeadParts;
    /// <summary>
    /// Number of AIs spawned in Start and kept steady by respawning; LeaderboardManager sizes its
    /// list to enemyCount + 1 to make room for the human.
    /// </summary>
    public static int enemyCount=20;
    public Player myPlayer;
    public GameObject aiPrefab;
    public nameScript names;
    public LeaderboardManager leaderboard;
    public GUiManager guiManager;
    public int finalLength;
    public int finalMaxScore;
    /// <summary>
    /// Reset to false by StartGame and set to true by OnRevive, so the revive popup is offered at
    /// most once per game.
    /// </summary>
    public  bool haveRevive;
    private void Awake()
    {
        Application.targetFrameRate = 60;
        instance = this;
        gameState = GameState.MainMenu;
        Debug.Log("lordetec--GameManager--Awake");
    }

    // Start is called before the first frame update
    void Start( )
    {
        Application.targetFrameRate = 60;
        allDeadParts = new List<GameObj>();
        allPlayers = new List<Player>();
        // Spawns the AI field before any human exists, so the AIs keep moving behind the main
        // menu.
        for (int i = 0; i < enemyCount; i++)//生成enemy
        {
            SpawnAI();
        }

        myCamera.transform.position = new Vector3(50,50,myCamera.transform.position.z);
    }

    public void StartGame(bool isRewarded)
    {
        Debug.Log("lordetec--GameManager--StartGame开始游戏");
        haveRevive=false;
        finalLength = 0;
        finalMaxScore = 0;
        MyAdvertisementManager.OnHideBannerAds();
        MyAdvertisementManager.OnShowInnerAds(2);
        XpManager.instance.ResetValuesForStart();

        myCamera.orthographicSize = 9.0f;  //开始游戏相机缩放
        myPlayer = new PlayerControl();
        Vector2 spawnPos = GetUniquePosition();
        GameObject headGo = Instantiate(aiPrefab, spawnPos, Quaternion.identity);
        var headPart = new BodyPart();
        headPart.Sprite = headGo.GetComponent<SpriteRenderer>();
        headPart.Transform = headGo.transform;
        headPart.Position = headGo.transform.position;
        myPlayer.head = headPart;
        myPlayer.score = 0;
        myPlayer.maxScore = 0;
        names.setPlayerName();
        GameObject txt = Instantiate(nameTxtPrefab, spawnPos, Quaternion.identity);
        myPlayer.nameTxt = txt.GetComponent<Text>();
        myPlayer.nameTxt.transform.SetParent(nameCanvas);
        myPlayer.nameTxt.transform.localScale = Vector3.one;
        myPlayer.name = names.getPlayerName();
        myPlayer.nameTxt.text = myPlayer.name;
        myPlayer.MyStart();
        //读取外观等级的起始蛇长度
        int lengthLevel = 80 + (Items.currentXpLevel / 5) * 10;

        
        // The starting length is 80 plus 10 for every full 5 XP levels, using integer division; at
        // level 12 that is 80 + 2*10 = 100, and a rewarded start adds 80 for a length of 180.
        myPlayer.MyStart(spawnPos, isRewarded ?lengthLevel+80:lengthLevel);
   
     
        gameState = GameState.InGame;
        allPlayers.Add(myPlayer);
        guiManager.SetStartGameUI();
        MoveJoystick.direction = myPlayer.direction;
        AnalyticLogManager.ClassicModeStartCount();
        if (isRewarded)
        {
            AnalyticLogManager.ClassicModeRewardedStartCount();
        }
    }

    public Player GetPlayerWithID(int id) //从id得到player
    {
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].playerID == id)
            {
                return allPlayers[i];
            }
        }
        return null;
    }

    void Update( )
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            GameManager.instance.allPlayers[0].Loose(1);

        }
        bool isPlaying = gameState == GameState.InGame;

        // The human is updated and followed by the camera only while the game runs and it is
        // alive; the AI loop below runs in every state.
        if (isPlaying&&!myPlayer.isDead)
        {
            myPlayer.MyUpdate();
            CameraUpdate();
        }

        for (int i = 0; i < allPlayers.Count; i++)
        {
            Player p = allPlayers[i];
            if (!p.IsPlayer()&&!p.isDead)//是ai
            {
                p.MyUpdate();
            }
        }

        // Heads and labels are placed and collisions are checked after all movement, and deaths
        // are handled after collisions, so a player killed this frame is dealt with in the same
        // frame.
        SetPlayers();
        CollisionSystem.instance.CheckPlayerCollisions(allPlayers);
        CollisionSystem.instance.PlayersToStaticCollision(allPlayers);

        for (int i = 0; i < allPlayers.Count; i++)
        {
            Player p = allPlayers[i];
            if (p.isDead)
            {
                if (p.IsPlayer())//死亡的玩家
                {
                    finalLength = myPlayer.score;
                    finalMaxScore= myPlayer.maxScore;
                    Debug.Log("lordetec 蛇蛇死亡长度"+myPlayer.score+"最高分数"+myPlayer.maxScore);
                    allPlayers.Remove(myPlayer);
                    // Stepping back after Remove keeps the loop from skipping the element that
                    // slid into index i.
                    i--;
                    // A death after a revive goes straight to GameOver; otherwise the popup leaves
                    // the choice to OnRevive or OnCancelRevive.
                    if (haveRevive)
                    {
                        StartCoroutine("GameOver");
                    }
                    else
                    {
                        guiManager.revivePopup.gameObject.SetActive(true);
                        Debug.Log("lordetec--弹出复活弹框");
                    }
                }
                else// 死亡的是ai
                {
                    // The dead AI is removed and a replacement is appended at the end of
                    // allPlayers, so the AI count holds at enemyCount and the loop still reaches
                    // the newcomer.
                    ReStartEnemy(p);
                    i--;
                }
            }
        }

        if (gameState == GameState.InGame)
        {
            leaderboard.MyUpdate();
        }
    }

    private void CameraUpdate()
    {
        myCamera.transform.position =  myPlayer.head.Position+new Vector3(0, 0, -10);
    }

    /// <summary>
    /// Creates one AI at a free position with a random length from 80 to 249; passing an existing
    /// Text reuses that label instead of creating a new one, which ReStartEnemy relies on.
    /// </summary>
    void SpawnAI(Text txt = null)//生成ai
    {
        Player randomAI = new EnemyControl();
        Vector2 spawnPos = GetUniquePosition();
        GameObject headGo = Instantiate(aiPrefab, spawnPos, Quaternion.identity);
        var headPart = new BodyPart();
        headPart.Sprite = headGo.GetComponent<SpriteRenderer>();
        headPart.Transform = headGo.transform;
        headPart.Position = headGo.transform.position;
        randomAI.head = headPart;
        randomAI.name = names.getRandomName(false);
        if (txt == null)
        {
            GameObject txtGO = Instantiate(nameTxtPrefab, spawnPos, Quaternion.identity);
            randomAI.nameTxt = txtGO.GetComponent<Text>();
            randomAI.nameTxt.transform.SetParent(nameCanvas);
            randomAI.nameTxt.transform.localScale = Vector3.one;
        }
        else
        {
            randomAI.nameTxt = txt;
        }
     
        randomAI.nameTxt.text = randomAI.name;
        randomAI.MyStart();
        randomAI.MyStart(spawnPos, UnityEngine.Random.Range(80, 250));
        allPlayers.Add(randomAI);
    }
    void ReStartEnemy(Player deadEnemy)
    {
        allPlayers.Remove(deadEnemy);
        deadEnemy.nameTxt.text = string.Empty;
        SpawnAI(deadEnemy.nameTxt);
    }

    /// <summary>
    /// This is started by name through StartCoroutine("GameOver"), so renaming it breaks both
    /// callers without a compile error; setting GameOver first stops the human update and the
    /// leaderboard while the UI and XP award wait three seconds.
    /// </summary>
    IEnumerator GameOver()
    {
        Debug.Log("lordetec--GameManager--GameOver游戏结束");
        MyAdvertisementManager.OnShowInnerAds(2);
        gameState = GameState.GameOver;
        myPlayer.nameTxt.text = string.Empty;
        guiManager.yourScore.text = myPlayer.maxScore.ToString();
        AnalyticLogManager.ClassicScore(myPlayer.maxScore);
        if (Items.bestScore < myPlayer.maxScore)
        {
            guiManager.higheScoreEndGameTxt.text = myPlayer.maxScore.ToString();
            Items.bestScore = myPlayer.maxScore;
        }

        guiManager.InGameMenuPanel.SetActive(false);
        yield return new WaitForSeconds(3);

        MyAdvertisementManager.OnShowBannerAds();
        XpManager.instance.CalculateXPtoAdd();
        guiManager.SetEndGameUI();
        adController.current.showAd();
    }

    /// <summary>
    /// Tries up to 2500 random points in the square from 10 to 90 and returns the first at least 6
    /// units from every player, using squared distance 36; a point 5 units from a head gives 25
    /// &lt; 36 and is rejected. If every try fails, it returns integer coordinates from 10 to 89
    /// with no spacing check.
    /// </summary>
    public Vector2 GetUniquePosition()
    {
        for (int i = 0; i < 2500; i++)
        {
            bool isUnique = true;
            Vector2 pos = new Vector2(UnityEngine.Random.Range(10f, 90f), UnityEngine.Random.Range(10f, 90f));

            for (int j = allPlayers.Count - 1; j >= 0; j--)
            {
                if ((allPlayers[j].Position - pos).sqrMagnitude < 36f)
                {
                    isUnique = false;
                    break;
                }
            }

            if (isUnique)
            {
                return pos;
            }
        }

        return new Vector2(UnityEngine.Random.Range(10, 90),  UnityEngine.Random.Range(10, 90));
    }

    /// <summary>
    /// Applies each ForwardAngle to its head sprite and lifts the name label above the head by half
    /// the body size plus 0.5; a bodySize of 1 gives an offset of 1.0.
    /// </summary>
    void SetPlayers()
    {
        for (int i = 0; i < allPlayers.Count; i++)
        {
            Player p = allPlayers[i];
            p.head.Transform.localEulerAngles = new Vector3(0, 0, p.ForwardAngle);

            float size = p.bodySize / 2 + 0.5f;
            p.nameTxt.transform.position = p.head.Position + new Vector3(0, size, 0);

        }
    }




    //订阅事件,给奖励的复活
    public void OnRevive(bool isRewarded)
    {
        haveRevive = true;

        Debug.Log("lordetec--复活长度=="+ finalLength + "分数" + finalMaxScore);
        // A run that ended below 10 points is revived at 100, so a maxScore of 4 becomes 100; only
        // a rewarded revive starts at that length, but the score labels show it either way.
        if (finalMaxScore < 10)
        {
            finalMaxScore = 100;
        }
        guiManager.revivePopup.gameObject.SetActive(false);
        XpManager.instance.ResetValuesForStart();

        myCamera.orthographicSize = 9.0f;  //开始游戏相机缩放
        myPlayer = new PlayerControl();
        Vector2 spawnPos = GetUniquePosition();
        GameObject headGo = Instantiate(aiPrefab, spawnPos, Quaternion.identity);
        var headPart = new BodyPart();
        headPart.Sprite = headGo.GetComponent<SpriteRenderer>();
        headPart.Transform = headGo.transform;
        headPart.Position = headGo.transform.position;
        myPlayer.head = headPart;
        myPlayer.score = 0;
        myPlayer.maxScore = 0;
        names.setPlayerName();
        GameObject txt = Instantiate(nameTxtPrefab, spawnPos, Quaternion.identity);
        myPlayer.nameTxt = txt.GetComponent<Text>();
        myPlayer.nameTxt.transform.SetParent(nameCanvas);
        myPlayer.nameTxt.transform.localScale = Vector3.one;
        myPlayer.name = names.getPlayerName();
        myPlayer.nameTxt.text = myPlayer.name;
        myPlayer.MyStart();
        //读取外观等级的起始蛇长度
        int lengthLevel = 80 + (Items.currentXpLevel / 5) * 10;
        myPlayer.MyStart(spawnPos, isRewarded ?finalMaxScore :lengthLevel);
        guiManager.maxScoreInGameTxt.text= finalMaxScore.ToString();
        guiManager.scoreInGameTxt.text= finalMaxScore.ToString();

        gameState = GameState.InGame;
        allPlayers.Add(myPlayer);
        guiManager.SetStartGameUI();
        MoveJoystick.direction = myPlayer.direction;
        AnalyticLogManager.ClassicModeStartCount();
        if (isRewarded)
        {
            AnalyticLogManager.ClassicModeRewardedStartCount();
        }
    }

    //取消复活
    public void OnCancelRevive()
    {
        Debug.Log("lordetec--取消复活");
        guiManager.revivePopup.gameObject.SetActive(false);
        StartCoroutine("GameOver");
    }
}
