/*
 * Drives this game's Unity UI. It switches between the main menu and in-game panels, fills score,
 * XP and booster counters from the static Items store, and runs the popups for end-of-game XP,
 * level-ups, video coin rewards and revival. Start hides the popups and shows the loading panel
 * for three seconds. It also clones the double-XP popup into a revive popup, replaces many label
 * texts with Chinese strings found by child path, and adds button listeners that show banner and
 * interstitial ads. SetStartGameUI and SetEndGameUI flip isInGame, which decides whether OnGUI
 * draws the sound toggle. Sound on/off lives in the "CloseSound" PlayerPrefs key (0 means on) and
 * is applied through static calls into Android Java classes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUiManager : MonoBehaviour
{
    public GameObject mainMenuPanel; // 主菜单子对象
    public GameObject InGameMenuPanel; // 游戏界面
    public GameObject videoButton; // 获取硬币按钮
    public GameObject loadingPanel; // 游戏开始加载面板
    public GameObject coinInterface; // 硬币面板
    public GameObject earndCoinPopUp; // 获取硬币按钮弹窗
    public GameObject coinBuyPanel; // 购买硬币弹窗
    public Text scoreInGameTxt; // 游戏界面里面的分数面板
    public Text maxScoreInGameTxt; // 玩家的最高长度数值
    public Text higheScoreEndGameTxt; // 游戏结束界面的最高长度
    public Text coinCountTxt; // 右上角的金币数量面板
    public GameObject statisticsPopUp; // 统计弹窗
    public Text eatenMass; // 玩家游戏过程吞噬的体积数量
    public Text eatenEnemy; // 玩家游戏过程吞噬的敌人数量
    public Text survivalTime; // 玩家的游戏时间
    public Text yourScore; // 玩家的最终分数
    public GameObject doubleXpPopup; // 从游戏中获得XP界面
    public GameObject earnedXpAnimGo; // 显示获得经验值的面板
    public Text earnedXPTxtOnDoublePopup; // 游戏结束时显示获得的经验值
    public Text yesDoubleXpTxt; // 游戏结束看完视频之后可以获得的经验值
    public Text noDoubleXpTxt; // 游戏结束界面直接领取得到的经验值
    public Text currentInterXpText; // 左下角当前的经验值数值
    public Text nextXpLevelText; // 左侧下一个经验值数值
    public Text currentXpLevelText; // 右侧当前经验值数值
    public Text earnedXpAnimText;// 显示增加的经验值数值
    public Image currentInterXpProgresImage; // 经验值进度条
    public GameObject xpLevelStarImage; // 星星界面
    public GameObject nextSkinGos; // 显示奖励图形界面
    public GameObject closeBtnLevelReached; // 关闭达到新的经验值界面
    public GameObject popUpxpLevelReached; // 达到新的经验值界面
    public Image earnedSkinImage; // 显示达到新的经验值界的图像
    public Image newxtXpSkinImage; // 下一个解锁的图像
    public Text reachedXpLevelText; // 达到的当前经验值
    public Text rewordForNewXpLevelText; // 达到经验值获得金币奖励数值
    public Text nextXPSkinText; // 下一个解锁的皮肤对应的经验值
    /// <summary>
    /// ShowXpLevelReachedPopUp indexes elements 0 to 4 of this list, so it must hold at least five
    /// images.
    /// </summary>
    public List<Image> newSkinProgresImages; // 5个经验值滚动条
    public Color newSkinProgresActiveColor; // 显示的颜色
    public Color newSkinProgresPassiveColor; // 未显示的颜色
    public ParticleSystem coinParticleNewXpLevel; // 达到新的等级金币特效
    public ParticleSystem coinParticleEarndVideo;// 从视频获得金币特效
    public Image kuyrukUI; // 当前使用的皮肤图片
    public Image govdeUI; // 当前使用的皮肤图片
    public Image boynuz1UI; // 当前使用的皮肤图片
    public Image boynuz2UI; // 当前使用的皮肤图片
    public Image kafaUI; // 当前使用的皮肤图片
    public Text ghostBoosterCountTxtInGame; // 玩家拥有幽灵道具数量显示
    public Text growBoosterCountTxtInGame; // 玩家拥有成长道具数量显示
    public Text ghostBoosterCountTxtInMain;// 玩家拥有幽灵道具数量显示
    public Text ghostBoosterCountTxtInPopUp; // 玩家拥有幽灵道具数量显示
    public Text growBoosterCountTxtInMain; // 玩家拥有成长道具数量显示
    public Text growBoosterCountTxtInpoUp;// 玩家拥有成长道具数量显示
    /// <summary>
    /// Its fill amount, like growBoosterTimeImage's, is reset to 0 in SetStartGameUI at the start
    /// of each game.
    /// </summary>
    public Image ghostBoosterTimeImage;
    public Image growBoosterTimeImage;
    public GameObject ghostBuyBtn; // 获取幽灵道具按钮
    public GameObject growBuyBtn; // 获得成长道具按钮
    /// <summary>
    /// SetStartGameUI sets this to true and SetEndGameUI sets it to false; OnGUI draws the sound
    /// button only while it is false.
    /// </summary>
    bool isInGame; // 布尔值用于是否在游戏中
    public Transform canvasTransform; // 画布
    bool isopenSkin; // 是否打开皮肤界面
    /// <summary>
    /// Any value assigned here is replaced in Start by a clone of doubleXpPopup.
    /// </summary>
    public GameObject revivePopup; // 死亡复活弹窗
    public AudioSource eatAudio; // 吃豆子音效

    void Start()
    {
        // Runs first so the booster buy buttons match the stored counts before the menu appears.
        SetBoostersBtn(); // 购买道具
        Debug.Log("dev--GUIManager--Start");
        // The banner is hidden at launch; of the methods here, only OpenShopPage turns it back on.
        MyAdvertisementManager.OnShowBannerAds(false);
        growBoosterCountTxtInMain.text = growBoosterCountTxtInpoUp.text
            = Items.doubleGrowBoosterYouHave.ToString();
        ghostBoosterCountTxtInPopUp.text = ghostBoosterCountTxtInMain.text
            = Items.ghostBoosterYouHave.ToString();
        earndCoinPopUp.SetActive(false);
        doubleXpPopup.SetActive(false);
        statisticsPopUp.SetActive(false);
        // The Invoke at the end of Start turns this off again after three seconds.
        loadingPanel.SetActive(true); // 开启一开始的加载面板
        higheScoreEndGameTxt.text = Items.bestScore.ToString();  // 游戏结束时的分数
        mainMenuPanel.SetActive(true); // 开启主菜单
        // The coin panel is visible only when SkinManager.useSkinManager is true; SetEndGameUI
        // applies the same rule.
        coinInterface.SetActive(SkinManager.instance.useSkinManager);
        // Self-assignment: the property's setter shows the stored count on the coin label.
        Items.coinCountPlayerHas = Items.coinCountPlayerHas;
        InGameMenuPanel.SetActive(false);  // 游戏界面
        // The revive popup is a copy of doubleXpPopup, so it has the same layout and child names
        // (Text, noBtn, doubleBtn) that ChinesizationRevivePopUp relies on. The clone must exist
        // before that method runs further down.
        revivePopup = Instantiate(doubleXpPopup.gameObject);
        // The parent is set through transform.parent, which keeps the world transform, so the
        // local scale, rotation and position are copied afterwards to place the clone exactly over
        // the original.
        revivePopup.transform.parent = doubleXpPopup.transform.parent;
        revivePopup.transform.localScale = doubleXpPopup.transform.localScale;
        revivePopup.transform.localRotation = Quaternion.identity;
        revivePopup.transform.localPosition = doubleXpPopup.transform.localPosition; 
        revivePopup.gameObject.SetActive(false);
        // Each of these calls looks up children by Transform.Find path. If a path no longer
        // matches, Find returns null and GetComponent throws. The rest of Start, including the
        // Invoke that closes the loading panel, is then skipped.
        ChinesizationLoading();
        ChinesizationMainPanel();
        ChinesizationcoinBuyPanel();
        ChinesizationInGameMenuPanel();
        ChinesizationStatisticsPopUp();
        ChinesizationDoubleXpPopup();
        ChinesizationPopUpxpLevelReached();
        ChinesizationNextSkinGos();
        ChinesizationXpLevelStarImage();
        ChinesizationBoostersBuyPopUp();
        ChinesizationMoreVideoPopUp();
        ChinesizationRevivePopUp();
        // The canvas is looked up by the name "Canvas". The three listeners add ad calls on top of
        // whatever the buttons already do.
        canvasTransform = GameObject.Find("Canvas").transform;
        canvasTransform.Find("skinSelect/close").GetComponent<Button>().onClick.AddListener(CloseSkinPage);
        canvasTransform.Find("CoinPanel/CoinsTitle/close (1)").GetComponent<Button>().onClick.AddListener(CloseShopPage);
        canvasTransform.Find("PopUps/coinCountInterface").GetComponent<Button>().onClick.AddListener(OpenShopPage);
        //静音判断
        if (PlayerPrefs.GetInt("CloseSound") == 0)
        {
            // PlayerPrefs.GetInt returns 0 when the key has never been written, so music plays on
            // the first launch.
            OnPlayMusic();
        }
        else
        {
            OnPauseMusic();
        }
        // The method is invoked by its name as a string, so renaming CloseLoadingPanel stops this
        // call from finding it.
        Invoke("CloseLoadingPanel", 3f);
    }
    public void SetStartGameUI() // 设置游戏开始界面
    {
        // Refreshes the in-game booster counters from Items, because the menu may have changed
        // them through purchases.
        growBoosterCountTxtInGame.text = Items.doubleGrowBoosterYouHave.ToString();
        ghostBoosterCountTxtInGame.text = Items.ghostBoosterYouHave.ToString();
        // The chained assignment empties both booster timer bars.
        ghostBoosterTimeImage.fillAmount = growBoosterTimeImage.fillAmount = 0;
        coinInterface.SetActive(false); // 关闭获取金币界面
        mainMenuPanel.SetActive(false); // 关闭主菜单
        InGameMenuPanel.SetActive(true); // 开启游戏界面
        isInGame = true;  // 布尔值改变
    }
    public void SetEndGameUI()  // 设置游戏结束界面
    {
        // Refreshes the main-menu and popup counters, because boosters used during play were only
        // shown on the in-game labels.
        growBoosterCountTxtInpoUp.text = growBoosterCountTxtInMain.text = Items.doubleGrowBoosterYouHave.ToString();
        ghostBoosterCountTxtInPopUp.text = ghostBoosterCountTxtInMain.text = Items.ghostBoosterYouHave.ToString();
        coinInterface.SetActive(SkinManager.instance.useSkinManager);  // 开启获取金币界面
        mainMenuPanel.SetActive(true);   // 开启主菜单
        InGameMenuPanel.SetActive(false);  // 关闭游戏界面
        isInGame = false; // 布尔值改变
    }
    public void SetVideoButton(bool isOpen) // 设置视频面板界面
    {
        // The null check lets a scene leave videoButton unassigned.
        if (videoButton != null)
        {
            videoButton.SetActive(isOpen);
        }
    }
    public void OpenFace() // 打开FB界面
    {
        Application.OpenURL("https://www.facebook.com/example-game-000000000000000/");
    }
    void CloseLoadingPanel() // 关闭开始加载面板
    {
        loadingPanel.SetActive(false);
    }
    public void SetDoubleXpPopUp(bool open, int earnedXP = 0)   // 设置游戏结束经验界面
    {
        Debug.Log("dev--GUIManager--游戏结束经验界面是否显示：" + open);
        doubleXpPopup.SetActive(open);
        // When closing, the method returns before touching any text, so earnedXP is ignored.
        if (!open)
        {
            return;
        }
        // Example: earnedXP 40 gives "+40 经验值" here, "+80" on the double button and "+40" on the
        // no button.
        earnedXPTxtOnDoublePopup.text = "+" + earnedXP + " 经验值";
        yesDoubleXpTxt.text = ("+" + (earnedXP * 2));
        noDoubleXpTxt.text = "+" + earnedXP;

    }
    /// <summary>
    /// Must be run with StartCoroutine. Timeline: the label grows from zero scale over 0.4 s and
    /// holds until 1 s. It then flies to one unit below nextXpLevelText's parent while shrinking to
    /// 0.6 over 1 s. At 2.2 s XpManager prints the progress values, and at 3.7 s the label is
    /// hidden.
    /// </summary>
    public IEnumerator PlayEarnedXPAnim(string earnedXP) // 设置获得经验值协程
    {
        // The scale and position are reset so each run starts small and at the centre, even if a
        // previous tween left the label elsewhere.
        earnedXpAnimGo.transform.localScale = Vector3.zero;
        earnedXpAnimGo.transform.localPosition = Vector3.zero;
        earnedXpAnimText.text = "+ " + earnedXP + " 经验值";
        earnedXpAnimGo.SetActive(true);
        iTween.ScaleTo(earnedXpAnimGo, Vector3.one, 0.4f);
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(earnedXpAnimGo, nextXpLevelText.transform.parent.position + new Vector3(0, -1, 0), 1f);
        iTween.ScaleTo(earnedXpAnimGo, new Vector3(0.6f, 0.6f, 0.6f), 1f);
        yield return new WaitForSeconds(1.2f);
        XpManager.instance.PrintXpProgressValues();
        yield return new WaitForSeconds(1.5f);
        earnedXpAnimGo.SetActive(false);
    }
    public void ShowXpLevelReachedPopUp(int reachedXpLevel, bool withNewSkin)
    {
        Debug.Log("dev--GUIManager--ShowXpLevelReachedPopUp达到下一个等级界面");
        // Every call shows an interstitial and, just below, adds a fixed 50-coin bonus, so calling
        // it twice for one level pays twice.
        MyAdvertisementManager.OnShowInnerAds(2); // 达到等级的插屏广告
        // The star image and the earned-skin image are mutually exclusive, chosen by withNewSkin.
        xpLevelStarImage.SetActive(!withNewSkin);
        earnedSkinImage.gameObject.SetActive(withNewSkin);
        reachedXpLevelText.text = reachedXpLevel + "";
        int coinBonus = 50;
        rewordForNewXpLevelText.text = coinBonus + "";
        Items.coinCountPlayerHas += coinBonus;
        // This is the next multiple of 5 strictly above the level: level 7 gives (1+1)*5 = 10, and
        // level 10 gives (2+1)*5 = 15.
        nextXPSkinText.text = (((reachedXpLevel / 5) + 1) * 5).ToString();
        // The first index bars are lit. Level 7 gives index 2, so bars 0 and 1 are active and 2 to
        // 4 are passive; level 10 gives index 0, so none are lit.
        int index = (reachedXpLevel % 5);
        for (int i = 0; i < 5; i++)
        {
            if (i < index)
            {
                newSkinProgresImages[i].color = newSkinProgresActiveColor;
            }
            else
            {
                newSkinProgresImages[i].color = newSkinProgresPassiveColor;
            }
        }
        // The next-skin sprite is skinsVeteran[reachedXpLevel / 5] (level 7 gives element 1). It
        // is set only while Items.currentXpLevel / 5 is below the list's count.
        if (Items.currentXpLevel / 5 < SkinManager.instance.skinsVeteran.Count)
        {
            newxtXpSkinImage.sprite = SkinManager.instance.skinsVeteran[reachedXpLevel / 5].Kafa;
        }
        if (withNewSkin)
        {
            // The earned skin is the block just finished: level 10 gives element 10 / 5 - 1 = 1.
            earnedSkinImage.sprite = SkinManager.instance.skinsVeteran[reachedXpLevel / 5 - 1].Kafa;
        }
        if (reachedXpLevel >= 100)
        {
            // From level 100 on the next-skin panel is hidden, and nothing in this method turns it
            // back on.
            nextSkinGos.SetActive(false);
        }
        // The close button stays hidden until PlayCoinParticle runs one second later, so the popup
        // can't be dismissed before the coin effect plays.
        closeBtnLevelReached.SetActive(false);
        popUpxpLevelReached.SetActive(true);
        Invoke("PlayCoinParticle", 1f);
    }
    void PlayCoinParticle() // 播放获得新的等级金币
    {
        coinParticleNewXpLevel.Play();
        closeBtnLevelReached.SetActive(true);
    }
    public void SetSkinButtonUI(Skin skin) // 设置默认皮肤
    {
        kafaUI.sprite = skin.Kafa;
        // Both Boynuz images receive the same sprite.
        boynuz2UI.sprite = boynuz1UI.sprite = skin.Boynuz;
        govdeUI.sprite = skin.Govde;
        kuyrukUI.sprite = skin.Kuyruk;
    }
    public void AfterEarnCoinWithVideo() // 看视频获得金币后界面
    {
        earndCoinPopUp.SetActive(true);
        coinParticleEarndVideo.Play();
        // Adds 25 coins; the coinCountPlayerHas setter updates the coin label.
        Items.coinCountPlayerHas += 25;
    }
    public void PlayEatAudio() // 播放吃豆子音效
    {
        // This is the same CloseSound check used for the music, so muting also silences the eat
        // sound.
        if (PlayerPrefs.GetInt("CloseSound") == 0)
        {
            eatAudio.Play();
        }
    }
    public void UseDoubleGrowBooster() // 使用成长药水
    {
        // A booster is used only when the player owns one, the game state is InGame and that
        // booster isn't already running; otherwise nothing is consumed.
        if (Items.doubleGrowBoosterYouHave <= 0 || GameManager.instance.gameState != GameState.InGame || GameManager.instance.myPlayer.isUsingDoubleGrowBooster)
        {
            return;
        }
        // The effect is applied before the count drops, and only the in-game label is updated
        // here.
        GameManager.instance.myPlayer.UseDoubleGrowBooster();
        Items.doubleGrowBoosterYouHave--;
        growBoosterCountTxtInGame.text = Items.doubleGrowBoosterYouHave.ToString();
    }
    public void UseGhostBooster() // 使用幽灵药水
    {
        if (Items.ghostBoosterYouHave <= 0 || GameManager.instance.gameState != GameState.InGame || GameManager.instance.myPlayer.isUsingGhostBooster)
        {
            return;
        }
        GameManager.instance.myPlayer.UseGhostBooster();
        Items.ghostBoosterYouHave--;
        ghostBoosterCountTxtInGame.text = Items.ghostBoosterYouHave.ToString();
    }
    public void BuyDoubleGrowBooster()
    {
        Debug.Log("dev--GUIManager--BuyDoubleGrowBooster");
        // The price is 50 coins and the check uses >=, so exactly 50 buys one and leaves 0; with
        // fewer, the coin purchase panel opens instead.
        if (Items.coinCountPlayerHas >= 50)
        {
            Items.coinCountPlayerHas -= 50;
            Items.doubleGrowBoosterYouHave++;
            growBoosterCountTxtInpoUp.text = growBoosterCountTxtInMain.text = Items.doubleGrowBoosterYouHave.ToString();
            AnalyticLogManager.GrowBoosterBuy();
            // Re-checks the buy buttons so the button hides once the new count reaches the cap.
            SetBoostersBtn();
        }
        else
        {
            coinBuyPanel.SetActive(true);
        }
    }
    public void BuyGhostBooster()  // 获得幽灵药水
    {
        Debug.Log("dev--GUIManager--BuyGhostBooster");
        if (Items.coinCountPlayerHas >= 50)
        {
            Items.coinCountPlayerHas -= 50;
            Items.ghostBoosterYouHave++;
            ghostBoosterCountTxtInPopUp.text = ghostBoosterCountTxtInMain.text = Items.ghostBoosterYouHave.ToString();
            AnalyticLogManager.GhostBoosterBuy();
            SetBoostersBtn();
        }
        else
        {
            coinBuyPanel.SetActive(true);
        }
    }
    public void SetBoostersBtn()
    {
        // Each buy button is hidden once its booster count reaches 3. A count of 2 still shows it;
        // buying one more makes 3 and hides it.
        if (Items.ghostBoosterYouHave >= 3)
        {
            ghostBuyBtn.SetActive(false);
        }
        else
        {
            ghostBuyBtn.SetActive(true);
        }
        if (Items.doubleGrowBoosterYouHave >= 3)
        {
            growBuyBtn.SetActive(false);
        }
        else
        {
            growBuyBtn.SetActive(true);
        }
    }
    /// <summary>
    /// 汉化激活界面方法
    /// </summary>
    void OnShowChild(Transform parent)
    {
        // Walks the hierarchy depth first, logging each child and activating it only after its own
        // subtree has been visited.
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
            parent.GetChild(i).gameObject.SetActive(true);
        }
    }
    void OnShowText(Transform parent)
    {
        // Logs every Text under parent; GetComponentsInChildren skips inactive children by default.
        Text[] gos = parent.GetComponentsInChildren<Text>();
        for (int i = 0; i < gos.Length; i++)
        {
            Debug.Log("字体父对象的名字是：" + gos[i].transform.parent.name + "字体的名字是：" + gos[i].transform.name + "字体是" + gos[i].text);

        }
    }
    /// <summary>
    /// Each Chinesization method below overwrites label texts found by paths relative to its panel,
    /// so the child names must match exactly.
    /// </summary>
    void ChinesizationLoading() // 汉化开始界面
    {
        loadingPanel.transform.Find("Image/Text").GetComponent<Text>().text = "正在加载…";
    }
    void ChinesizationMainPanel() // 汉化主界面
    {
        mainMenuPanel.transform.Find("videoButtons/freeGoldBtn/Text").GetComponent<Text>().text = "免费\n金币";
        mainMenuPanel.transform.Find("videoButtons/videoBtn/Text").GetComponent<Text>().text = "观看视频以更大体积\n开始游戏";
        mainMenuPanel.transform.Find("playBtn/Text").GetComponent<Text>().text = "开始";
        mainMenuPanel.transform.Find("Name/InputField/Placeholder").GetComponent<Text>().text = "昵称...";
        mainMenuPanel.transform.Find("Text").GetComponent<Text>().text = "最高分";
        mainMenuPanel.transform.Find("skinBtn/Text").GetComponent<Text>().text = "皮肤";
        mainMenuPanel.transform.Find("boostersBtn/Text").GetComponent<Text>().text = "道具";
        mainMenuPanel.transform.Find("boostersBtn/growIcon/Text (1)").GetComponent<Text>().text = "2 X 生长";
        mainMenuPanel.transform.Find("boostersBtn/ghostIcon/Text (1)").GetComponent<Text>().text = "幽灵";
        mainMenuPanel.transform.Find("settingsBtn/Text").GetComponent<Text>().text = "控制更改";
        mainMenuPanel.transform.Find("Help/Text (1)").GetComponent<Text>().text = "游戏规则";
        mainMenuPanel.transform.Find("videoBtn/golge/Text").GetComponent<Text>().text = "开始游戏\n用169 积木";
        // 添加皮肤点击按钮事件
        mainMenuPanel.transform.Find("skinBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("dev--点击皮肤按钮");
            MyAdvertisementManager.OnShowBannerAds(false);
            MyAdvertisementManager.OnShowInnerAds(2);

        });
    }
    void ChinesizationInGameMenuPanel() // 汉化游戏界面
    {
        InGameMenuPanel.transform.Find("Text (3)").GetComponent<Text>().text = "长度";
        InGameMenuPanel.transform.Find("Text (4)").GetComponent<Text>().text = "分数";
        InGameMenuPanel.transform.Find("ghostBtn/Text (1)").GetComponent<Text>().text = "幽灵";
        InGameMenuPanel.transform.Find("growBtn/Text (1)").GetComponent<Text>().text = "2 X 生长";
    }
    void ChinesizationcoinBuyPanel() // 汉化金币购买界面
    {
        coinBuyPanel.transform.Find("CoinsTitle/Title").GetComponent<Text>().text = "金币";
        coinBuyPanel.transform.Find("freeLbl/Text (1)").GetComponent<Text>().text = "免费";
        Transform grid = coinBuyPanel.transform.Find("grid");
        for (int i = 0; i < grid.childCount; i++)
        {
            // Every child of grid must contain "Image (3)/Text (4)", or the loop throws partway
            // through.
            grid.GetChild(i).transform.Find("Image (3)/Text (4)").GetComponent<Text>().text = "购买";
        }

        coinBuyPanel.transform.Find("mostPopuler/Text").GetComponent<Text>().text = "最受欢迎的";
        coinBuyPanel.transform.Find("bestDeal/Text").GetComponent<Text>().text = "最优惠";
        // These two labels are hidden rather than given new text.
        coinBuyPanel.transform.Find("Text (1)").gameObject.SetActive(false);
        coinBuyPanel.transform.Find("Text (2)").gameObject.SetActive(false);
        coinBuyPanel.transform.Find("NotEnoughTtile/Tİtle").GetComponent<Text>().text = "你没有足够的金币";
    }
    void ChinesizationDoubleXpPopup() // 汉化游戏结束界面
    {
        doubleXpPopup.transform.Find("Text").GetComponent<Text>().text = "恭喜！";
        doubleXpPopup.transform.Find("Text (1)").GetComponent<Text>().text = "你获得";
        doubleXpPopup.transform.Find("doubleBtn/Text (3)").GetComponent<Text>().text = "经验值翻倍";
        doubleXpPopup.transform.Find("noBtn/Text (4)").GetComponent<Text>().text = "不，谢谢！";
    }
    void ChinesizationStatisticsPopUp() // 汉化统计界面
    {
        statisticsPopUp.transform.Find("surviveTimeLbl").GetComponent<Text>().text = "存活时间：";
        statisticsPopUp.transform.Find("eatenEnemyLbl").GetComponent<Text>().text = "击败对手";
        statisticsPopUp.transform.Find("eatenMassLbl").GetComponent<Text>().text = "吞食的体积";
        statisticsPopUp.transform.Find("yourScoreLbl").GetComponent<Text>().text = "你的分数";
        statisticsPopUp.transform.Find("title").GetComponent<Text>().text = "你的成就";
    }
    void ChinesizationXpLevelStarImage() // 汉化星星界面
    {
        xpLevelStarImage.transform.Find("subtitle").GetComponent<Text>().text = "你达到了一个新的等级!";
    }
    void ChinesizationNextSkinGos() // 汉化下一个皮肤界面
    {
        nextSkinGos.transform.Find("nextSkinTitle").GetComponent<Text>().text = "下一个皮肤: 等级";
    }
    void ChinesizationPopUpxpLevelReached() // 汉化下一等级界面
    {
        popUpxpLevelReached.transform.Find("Text").GetComponent<Text>().text = "恭喜！";
        popUpxpLevelReached.transform.Find("earnedSkinImage/Text (1)").GetComponent<Text>().text = "你已经解锁了你的一个经验丰富的皮肤脱落新水平！";
        popUpxpLevelReached.transform.Find("earnedSkinImage/rewordCount (1)").GetComponent<Text>().text = "+1 尾巴";
        popUpxpLevelReached.transform.Find("earnedSkinImage/rewardLbl (1)").GetComponent<Text>().text = "奖励：";
        popUpxpLevelReached.transform.Find("rewardLbl").GetComponent<Text>().text = "奖励：";
    }
    /// <summary>
    /// 遍历父对象方法
    /// </summary>
    void OnFindParent(Transform child)
    {
        if (child.transform.parent != null)
        {
            Debug.Log("find父对象是：" + child.transform.parent.name);
            OnFindParent(child.transform.parent);
        }
    }
    void ChinesizationMoreVideoPopUp() // 汉化视频下一个界面
    {
        // The popup is found from mainMenuPanel's parent, so "PopUps/moreVideoPopUp" must sit
        // under the same parent as the main menu.
        Transform moreVideoPopUp = mainMenuPanel.transform.parent.Find("PopUps/moreVideoPopUp");
        moreVideoPopUp.transform.Find("Text").GetComponent<Text>().text = "恭喜！";
        moreVideoPopUp.transform.Find("Text (1)").GetComponent<Text>().text = "你想要多赚25个硬币吗?";
        moreVideoPopUp.transform.Find("doubleBtn/Text (3)").GetComponent<Text>().text = "确定";
        moreVideoPopUp.transform.Find("noBtn/Text (4)").GetComponent<Text>().text = "不，谢谢！";
    }
    void ChinesizationBoostersBuyPopUp() // 汉化道具购买界面
    {
        Transform boostersBuyPopUp = mainMenuPanel.transform.parent.Find("BoostersBuyPopUp");
        boostersBuyPopUp.transform.Find("ghost/Text (1)").GetComponent<Text>().text = "没有人可以吃掉你\n在30秒内";
        boostersBuyPopUp.transform.Find("grow/Text (1)").GetComponent<Text>().text = "30秒内\n2倍快速生长";
    }
    /// <summary>
    /// Static, so the static OnGUI toggle and Start can share it. It calls the Java class's static
    /// "play" with the current Unity activity and the name "bg.mp3".
    /// </summary>
    static void OnPlayMusic() // 播放音效
    {
        Debug.Log("静音--播放音效");
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.util.MediaSwitcher");
        jc.CallStatic("play", new object[] {			// 调用Android类的方法
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"),
        "bg.mp3",
    });
    }
    /// <summary>
    /// OnGUI can run several times per frame, so the button is rebuilt on every call, and its label
    /// reflects the current CloseSound value.
    /// </summary>
    void OnGUI()
    {
        if (!isInGame)
        {
            string music;
            if (PlayerPrefs.GetInt("CloseSound") == 0)
            {
                music = "打开声音";
            } else
            {
                music = "关闭声音";
            }
            GUIStyle myButton = GUI.skin.button;
            myButton.fontSize = 35;
            myButton.normal.textColor = Color.white;
            // The button is 200 by 70 pixels, 60 pixels from the left and 100 pixels above the
            // bottom of the screen.
            if (GUI.Button(new Rect(60, Screen.height - 100, 200, 70), music, myButton)) // 声音开关按钮
            {
                // Flips the stored flag and applies it at once, so the next OnGUI call shows the
                // other label.
                if (PlayerPrefs.GetInt("CloseSound") == 0)
                {
                    PlayerPrefs.SetInt("CloseSound", 1);
                    Debug.Log("关闭声音");
                    OnPauseMusic();
                }
                else
                {
                    PlayerPrefs.SetInt("CloseSound", 0);
                    Debug.Log("打开声音");
                    OnPlayMusic();
                }
            }
        }
    }
    static void OnPauseMusic() // 暂停音效
    {
        Debug.Log("静音--停止音效");
        AndroidJavaClass jc = new AndroidJavaClass("org.roid.util.MediaSwitcher");
        // Calls the same Java class's static "stop" with no arguments.
        jc.CallStatic("stop", new object[] { });
    }
    void Update()
    {
        // Escape is also what Unity reports for the Android back key; it calls the Java bridge's
        // static "exit" with the current activity.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("exit", new object[]{			// 调用Android类的方法
    new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")});
        }
    }
    void CloseSkinPage()
    {
        Debug.Log("dev--关闭皮肤界面");
        // Besides clearing the flag, closing the skin page shows an interstitial and hides the
        // banner.
        isopenSkin = false;
        MyAdvertisementManager.OnShowInnerAds(2);
        MyAdvertisementManager.OnShowBannerAds(false);
    }
    void CloseShopPage()
    {
        Debug.Log("dev--关闭商店界面");
        MyAdvertisementManager.OnShowBannerAds(false);
        MyAdvertisementManager.OnShowInnerAds(2);
    }
    /// <summary>
    /// Opening the shop is the one path shown here that turns the banner on; CloseShopPage hides it
    /// again.
    /// </summary>
    void OpenShopPage()
    {
        Debug.Log("dev--打开商店界面");
        MyAdvertisementManager.OnShowInnerAds(2);
        MyAdvertisementManager.OnShowBannerAds(true);
    }
    void ChinesizationRevivePopUp() 
    {
        revivePopup.transform.Find("Text").GetComponent<Text>().text = "死亡！";
        revivePopup.transform.Find("Text (1)").GetComponent<Text>().text = "立即复活开始游戏吧！";
        // These four labels are hidden by setting their scale to zero while their objects stay
        // active.
        revivePopup.transform.Find("Text (2)").localScale = Vector3.zero;
        revivePopup.transform.Find("noBtn/Text (5)").localScale = Vector3.zero;
        revivePopup.transform.Find("doubleBtn/Text (6)").localScale = Vector3.zero;
        revivePopup.transform.Find("doubleBtn/Text (7)").localScale = Vector3.zero;
        revivePopup.transform.Find("doubleBtn/Text (3)").GetComponent<Text>().text = "立即复活";
        revivePopup.transform.Find("noBtn/Text (4)").GetComponent<Text>().text = "不，谢谢！";
        // The cloned Button carries the listeners copied from doubleXpPopup. DestroyImmediate
        // removes it at once rather than at the end of the frame, so the Button added next is the
        // only one on the object and holds only the revive handlers.
        DestroyImmediate(revivePopup.transform.Find("noBtn").GetComponent<Button>()); // 删除游戏结束的界面按钮
        revivePopup.transform.Find("noBtn").gameObject.AddComponent<Button>().onClick.AddListener(GameManager.instance.OnCancelRevive); // 添加点击按钮监听事件
        DestroyImmediate(revivePopup.transform.Find("doubleBtn").GetComponent<Button>()); // 删除游戏结束的界面按钮
        revivePopup.transform.Find("doubleBtn").gameObject.AddComponent<Button>().onClick.AddListener(() =>
        {
            // The revive runs only when the video ad reports it finished; otherwise the callback
            // does nothing and the popup stays open.
            adController._Instance.ShowVideoAd((isfinish) =>
            {
                if (isfinish)
                {
                    GameManager.instance.OnRevive(true);
                }
            });
        }); // 添加点击按钮监听事件
    }
}
