using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Experience: counts a round's bites and kills, turns them into XP at game over, and raises the
/// level (with a veteran skin at every fifth level).
/// </summary>
public class XpManager : MonoBehaviour
{
    public static XpManager instance;

    public int eatenMassCount;
    public int eatenEnemyCount;
    float surviveTime;
    int earnedXP;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GUiManager gui = GameManager.instance.guiManager;
        gui.doubleXpPopup.transform.Find("doubleBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            adController._Instance.ShowVideoAd((isfinish) =>
            {
                if (isfinish)
                {
                    AnalyticLogManager.VideoForXPbooster();
                    TakeXP(earnedXP * 2);
                }
            });
        });
        gui.doubleXpPopup.transform.Find("noBtn").GetComponent<Button>().onClick.AddListener(() => TakeXP(earnedXP));
        PrintXpProgressValues();
    }

    // The round's time counts while the local snake is alive in it.
    void Update()
    {
        if (GameManager.instance.gameState == GameState.InGame && !GameManager.instance.myPlayer.isDead)
            surviveTime += Time.deltaTime;
    }

    /// <summary>
    /// XP for a round: a tenth of the max score, 10 a kill and 1 a bite.
    /// </summary>
    public static int XpForRound(int maxScore, int kills, int bites)
    {
        return maxScore / 10 + kills * 10 + bites;
    }

    /// <summary>
    /// XP needed to go from this level to the next.
    /// </summary>
    public static int XpForLevel(int level)
    {
        return level * 100;
    }

    public void ResetValuesForStart()
    {
        eatenMassCount = 0;
        eatenEnemyCount = 0;
        surviveTime = 0;
    }

    public void AddEatableMass()
    {
        eatenMassCount++;
    }

    public void CalculateXPtoAdd()
    {
        GUiManager gui = GameManager.instance.guiManager;
        gui.survivalTime.text = ((int)surviveTime).ToString();
        gui.eatenEnemy.text = eatenEnemyCount.ToString();
        gui.eatenMass.text = eatenMassCount.ToString();
        gui.statisticsPopUp.SetActive(true);
        AnalyticLogManager.ClassicSurviveTime((int)surviveTime);
        AnalyticLogManager.ClassicKillCount(eatenEnemyCount);
        earnedXP = XpForRound(GameManager.instance.finalMaxScore, eatenEnemyCount, eatenMassCount);
        gui.SetDoubleXpPopUp(true, earnedXP);
    }

    // Closes the round's popups, adds the XP and shows it flying to the bar.
    void TakeXP(int xp)
    {
        GUiManager gui = GameManager.instance.guiManager;
        gui.SetDoubleXpPopUp(false);
        gui.statisticsPopUp.SetActive(false);
        AddXP(xp);
        gui.StartCoroutine(gui.PlayEarnedXPAnim(xp.ToString()));
    }

    void AddXP(int xp)
    {
        int inter = Items.currentInterXp + xp;
        while (inter >= XpForLevel(Items.currentXpLevel))
        {
            inter -= XpForLevel(Items.currentXpLevel);
            int level = Items.currentXpLevel + 1;
            Items.currentXpLevel = level;
            AnalyticLogManager.UserLevels(level);
            // Each fifth level unlocks the next veteran skin, while the list has one.
            bool newSkin = level % 5 == 0 && level / 5 <= SkinManager.instance.skinsVeteran.Count;
            if (newSkin)
            {
                Items.unlockedExperienceSkins += level / 5 + "_";
                AnalyticLogManager.UnlockVeteranSkin(level / 5);
            }
            GameManager.instance.guiManager.ShowXpLevelReachedPopUp(level, newSkin);
        }
        Items.currentInterXp = inter;
    }

    public void PrintXpProgressValues()
    {
        GUiManager gui = GameManager.instance.guiManager;
        gui.currentInterXpText.text = Items.currentInterXp.ToString();
        gui.currentXpLevelText.text = Items.currentXpLevel.ToString();
        gui.nextXpLevelText.text = (Items.currentXpLevel + 1).ToString();
        gui.currentInterXpProgresImage.fillAmount = (float)Items.currentInterXp / XpForLevel(Items.currentXpLevel);
    }
}
