/*
 * Each test drives the game from launch through the Play helpers and the Scene host: it waits
 * simulated seconds, taps paths under the canvas, drags, holds fire or presses keys, then checks
 * UI texts, game fields, saved prefs, the analytics event list and the captured log. Several tests
 * run more than one Launch in a row and compare fresh values, so each Launch is expected to reset
 * the scene, the items and the log. Static state is shared across tests: the console, PlayerPrefs,
 * HttpClient.DefaultProxy and the analytics events. LaunchWithAdServer changes the proxy and
 * restores it before returning.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test for each job a player can do, through the scene the start program loads.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Finds the Text at a slash path in the scene and returns what it shows.
    /// </summary>
    static string Text(string path) => Scene.Find<Text>(path).text;
    /// <summary>
    /// True only when the object at the path and all its parents are active, so a panel hidden by a
    /// parent counts as inactive.
    /// </summary>
    static bool Active(string path) => Scene.canvas.Find(path).gameObject.activeInHierarchy;
    /// <summary>
    /// One analytics event per line, so a check such as "Rewards:VideoForCoin 1" matches a whole
    /// event with its count.
    /// </summary>
    static string Events => string.Join("\n", GameAnalyticsSDK.GameAnalytics.events);

    [Fact]
    public void StartProgramPlaysTheSampleSession()
    {
        File.Delete("game.prefs");
        // A fixed seed makes the random parts of the session repeat from run to run.
        UnityEngine.Random.InitState(7);
        var output = new StringWriter();
        Console.SetOut(output);
        // The session script read from standard input: wait, type a name, tap Play, steer with the
        // same drag as the joystick test, wait, print the state, quit.
        Console.SetIn(new StringReader("wait 4\ntype Ann\ntap mainMenuPanel/playBtn\ndrag 300 200\nwait 10\nshow\nquit\n"));
        Program.Main();
        string screen = output.ToString();
        Assert.Contains("[mainMenuPanel] 免费 / 金币 | 观看视频以更大体积 / 开始游戏 | 开始", screen);
        Assert.Contains("[coinCountInterface] 50", screen);
        Assert.Contains("snake Ann length", screen);
        Assert.Contains("heading (1.00, 0.00)", screen);
        Assert.True(File.Exists("game.prefs"));
    }

    [Fact]
    public void LaunchShowsTheChineseMenuCoinsAndBoostersThenDropsTheLoadingPanel()
    {
        Launch();
        Assert.Equal("开始", Text("mainMenuPanel/playBtn/Text"));
        Assert.Equal("正在加载…", Text("loadingPanel/Image/Text"));
        Assert.Equal("50", Gui.coinCountTxt.text);
        Assert.Equal("3", Gui.ghostBoosterCountTxtInMain.text);
        Assert.Equal("3", Gui.growBoosterCountTxtInpoUp.text);
        Assert.Equal("1", Gui.currentXpLevelText.text);
        // Counts static entries that are not dead bodies; a count inside a range allows for random
        // placement.
        Assert.InRange(Entries(c => c.isStatic && !c.isDeadbody), 290, 300);
        Assert.Equal(20, Game.allPlayers.Count(p => p is EnemyControl && p.name != ""));
        Assert.True(Gui.loadingPanel.activeSelf);
        // The loading panel is still up at launch and is gone once three seconds have passed.
        Scene.Wait(3);
        Assert.False(Gui.loadingPanel.activeSelf);
    }

    [Fact]
    public void BotsWanderAndOneKilledByKeyMIsReplaced()
    {
        Launch();
        Vector2[] before = Game.allPlayers.Select(p => p.Position).ToArray();
        Scene.Wait(1);
        // After one second, every player has moved more than one unit from where it stood.
        Assert.All(Game.allPlayers.Zip(before), pair => Assert.True((pair.First.Position - pair.Second).magnitude > 1));
        Player first = Game.allPlayers[0];
        Scene.Key(KeyCode.M);
        Assert.DoesNotContain(first, Game.allPlayers);
        // The count stays at 20 because a new bot replaces the killed one. It gets a higher
        // playerID than the removed one, and the kill leaves dead-body entries.
        Assert.Equal(20, Game.allPlayers.Count);
        Assert.True(Game.allPlayers.Last().playerID > first.playerID);
        Assert.True(Entries(c => c.isDeadbody) > 0);
    }

    [Fact]
    public void RoundStartsWithTheTypedNameOrARandomOneAndTheLevelsLength()
    {
        Launch();
        Scene.Type("Ann");
        StartRound();
        Assert.Equal(GameState.InGame, Game.gameState);
        Assert.Equal("Ann", Me.nameTxt.text);
        Assert.Equal(80, Me.score);
        Assert.Equal(9, Me.bodyParts.Count);
        Assert.True(Gui.InGameMenuPanel.activeSelf && !Gui.mainMenuPanel.activeSelf);
        // The name label sits half a body size plus 0.5 above the head.
        Assert.Equal(Me.head.Position + new Vector3(0, Me.bodySize / 2 + 0.5f, 0), Me.nameTxt.transform.position);

        Launch();
        Items.currentXpLevel = 5;
        // At level 5 the rewarded start begins at 170 rather than 80, and the video and start
        // events are recorded.
        StartRound(rewarded: true);
        Assert.Equal(170, Me.score);
        Assert.Contains("[ads] rewarded video watched to the end", Log.ToString());
        Assert.Contains("Rewards:VideoForDoubleMassStart 1", Events);
        Assert.Contains("ClassicMode:RewardedStartTime 1", Events);
        Assert.NotEqual("", Me.name);
        // With no typed name, the player gets a non-empty name that no other player shares.
        Assert.Single(Game.allPlayers, p => p.name == Me.name);
    }

    [Fact]
    public void JoystickSteersAndTheHeldFireButtonBoosts()
    {
        Launch();
        StartRound();
        Scene.Drag(300, 200);
        Scene.Wait(1);
        // The drag to (300, 200) turns the heading to x ≈ 1, to two decimals.
        Assert.Equal(1, Me.direction.x, 2);
        float x = Me.Position.x;
        Scene.Wait(0.5f);
        float normal = Me.Position.x - x;
        Scene.Fire(true);
        x = Me.Position.x;
        Scene.Wait(2);
        float boosted = Me.Position.x - x;
        Scene.Fire(false);
        // The boosted run lasts 2 s, four times the 0.5 s sample, so dividing by 4 compares equal
        // spans. A ratio near 2 means holding fire about doubles the speed.
        Assert.InRange(boosted / 4 / normal, 1.8f, 2.2f);
        Assert.Equal(Player.NormalSpeed, Me.speedScale);
    }

    [Fact]
    public void EatingAnEggOrADeadBodyGrowsTheSnakeAndCountsTheBite()
    {
        Launch();
        StartRound();
        Player bot = LoneBot();
        // EatAnEgg feeds the player one egg. The egg's object is switched off after it is eaten.
        ColInfo egg = EatAnEgg();
        Assert.False(egg.go.activeSelf);
        Assert.InRange(XpManager.instance.eatenMassCount, 1, 2);
        // Each bite of an egg adds 3 to the base of 80, so two bites give 86.
        Assert.Equal(80 + 3 * XpManager.instance.eatenMassCount, Me.score);
        Assert.True(Gui.eatAudio.isPlaying);
        Assert.True(ParticleManager.instance.eatParticle.isPlaying);

        // Starts the grow booster before the dead-body bite, which is worth 8 per bite against 3
        // for an egg.
        Scene.Tap("InGameMenuPanel/growBtn");
        Place(bot, 30, 30, Vector3.right, 80);
        Vector3 part = bot.bodyParts[4].Position;
        // Turns the bot's body into food. The player is then put 0.4 units left of the bot's fifth
        // part, facing it, with the bite count reset so the next frame's bites are counted alone.
        bot.Loose(0);
        Place(Me, part.x - 0.4f, part.y, Vector3.right, 80);
        XpManager.instance.eatenMassCount = 0;
        Frame();
        Assert.InRange(XpManager.instance.eatenMassCount, 1, 5);
        Assert.Equal(80 + 8 * XpManager.instance.eatenMassCount, Me.score);
    }

    [Fact]
    public void ABiggerHeadCutsTheBodyIntoFoodUnlessTheGhostBoosterRuns()
    {
        Launch();
        // Crash pits the player at 80 against a bot at 150. At this spot the player is cut rather
        // than killed, keeping 3 to 8 parts; for example, 5 parts give a score of 40.
        Player bot = Crash(80, 47.4f, 150);
        Assert.False(Me.isDead);
        Assert.InRange(Me.bodyParts.Count, 3, 8);
        Assert.Equal((Me.bodyParts.Count - 1) * 10, Me.score);
        Assert.Equal(Me.score.ToString(), Gui.scoreInGameTxt.text);
        Assert.True(Entries(c => c.isDeadbody) > 0);

        // Turned back along its own body, which lies in the same cells as the player's.
        Place(Me, 50, 50, Vector3.up, 80);
        Place(bot, 48.8f, 47.4f, -Vector3.right, 150);
        bot.direction = Vector3.right;
        // Head-on into the bot's body still cuts the player here.
        Frame();
        Assert.InRange(Me.bodyParts.Count, 3, 8);

        Scene.Tap("InGameMenuPanel/ghostBtn");
        Place(Me, 50, 50, Vector3.up, 80);
        Place(bot, 48.8f, 47.4f, Vector3.right, 150);
        // With the ghost booster running, the same hit leaves all 9 parts of a score of 80.
        Frame();
        Assert.Equal(9, Me.bodyParts.Count);
    }

    [Fact]
    public void BoostersRunThirtySecondsAndAreRefusedWhenNoneLeftOutsideARoundOrRunning()
    {
        Launch();
        // Outside a round the booster is refused and the count stays at 3.
        Gui.UseGhostBooster();
        Assert.Equal(3, Items.ghostBoosterYouHave);
        StartRound();
        Scene.Tap("InGameMenuPanel/ghostBtn");
        // A second tap while the booster runs is refused, so only one is used and 2 remain.
        Scene.Tap("InGameMenuPanel/ghostBtn");
        Assert.True(Me.isUsingGhostBooster);
        Assert.Equal("2", Gui.ghostBoosterCountTxtInGame.text);
        Assert.Contains("Purchase:InGameItem:GhostBoosterUse 1", Events);
        Scene.Wait(15);
        // Half of the 30-second run has passed, so the timer shows 0.5.
        Assert.Equal(0.5f, Gui.ghostBoosterTimeImage.fillAmount, 1);
        Scene.Wait(15);
        Assert.False(Me.isUsingGhostBooster);
        Assert.Equal(0, Gui.ghostBoosterTimeImage.fillAmount);
        Items.doubleGrowBoosterYouHave = 0;
        // With no grow boosters left the tap does nothing.
        Scene.Tap("InGameMenuPanel/growBtn");
        Assert.False(Me.isUsingDoubleGrowBooster);
    }

    [Fact]
    public void BoostersCostFiftyCoinsTheBuyButtonShowsAfterARoundsUseAndHidesAtThreeAndTooFewCoinsOpenTheShop()
    {
        Launch();
        StartRound();
        Scene.Tap("InGameMenuPanel/ghostBtn");
        EndRound();
        Assert.True(Scene.Tap("mainMenuPanel/boostersBtn"));
        // The buy button shows after a round's use left 2. Buying one costs all 50 starting coins
        // and brings the count back to 3.
        Assert.True(Scene.Tap("BoostersBuyPopUp/ghost/ghostBuyBtn"));
        Assert.Equal(3, Items.ghostBoosterYouHave);
        Assert.Equal("0", Gui.coinCountTxt.text);
        Assert.Equal("3", Gui.ghostBoosterCountTxtInPopUp.text);
        // At three boosters the buy button is hidden, so the tap finds nothing.
        Assert.False(Scene.Tap("BoostersBuyPopUp/ghost/ghostBuyBtn"));
        Items.doubleGrowBoosterYouHave = 2;
        Assert.True(Scene.Tap("mainMenuPanel/boostersBtn"));
        // With 0 coins the purchase fails, the count stays at 2 and the coin shop opens instead.
        Assert.True(Scene.Tap("BoostersBuyPopUp/grow/growBuyBtn"));
        Assert.Equal(2, Items.doubleGrowBoosterYouHave);
        Assert.True(Gui.coinBuyPanel.activeSelf);
    }

    [Fact]
    public void LeaderboardListsTheTopFiveByScoreWithThePlayerHighlighted()
    {
        Launch();
        StartRound();
        // After a little more than a second the leaderboard has been filled.
        Scene.Wait(1.1f);
        string[] lines = Game.leaderboard.leaderList.text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(5, lines.Length);
        // Each line ends with its score after the last space.
        int[] scores = lines.Select(l => int.Parse(l.Split(' ').Last())).ToArray();
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        Assert.Equal(Game.allPlayers.Max(p => p.score), scores[0]);
        Me.Earn(2000);
        Scene.Wait(1);
        // Once the player leads, their line comes first, wrapped in the highlight colour tag.
        Assert.StartsWith("<color=#DE4D4EFF>" + Me.name + "</color>", Game.leaderboard.leaderList.text);
        Assert.Equal(1, Game.leaderboard.playerRank);
    }

    [Fact]
    public void DeathAtTheHeadOffersAReviveThatRespawnsWithTheMaxScoreAndNoThanksEndsTheRound()
    {
        Launch();
        // Unlike the crash at y 47.4, this crash at 49.4 kills the player and brings up the revive
        // popup.
        Crash(120, 49.4f, 150);
        Assert.True(Me.isDead);
        Assert.True(Active("PopUps/doubleXpPopup(Clone)"));
        Assert.Equal("立即复活", Text("PopUps/doubleXpPopup(Clone)/doubleBtn/Text (3)"));
        Assert.True(Scene.Tap("PopUps/doubleXpPopup(Clone)/doubleBtn"));
        Assert.False(Me.isDead);
        // The revive brings the player back with 120, the highest score of the round.
        Assert.Equal(120, Me.score);
        Assert.Equal("120", Gui.maxScoreInGameTxt.text);
        Assert.False(Active("PopUps/doubleXpPopup(Clone)"));

        Me.Loose(1);
        // A second death brings no offer this time and the round goes straight to game over.
        Frame();
        Assert.False(Active("PopUps/doubleXpPopup(Clone)"));
        Assert.Equal(GameState.GameOver, Game.gameState);

        Launch();
        StartRound();
        EndRound();
        Assert.True(Gui.mainMenuPanel.activeSelf && !Gui.InGameMenuPanel.activeSelf);
        // A plain round end returns to the main menu and shows an interstitial.
        Assert.Contains("[ads] interstitial shown", Log.ToString());
    }

    [Fact]
    public void GameOverKeepsTheBestScoreShowsTheRoundAndAddsXpOnceOrDoubledWithLevelUps()
    {
        Launch();
        Items.currentXpLevel = 4;
        Items.currentInterXp = 390;
        StartRound();
        LoneBot();
        Place(Me, 50, 99.5f, Vector3.up, 80); // held against the top edge, out of the eggs' reach
        // Held still for just over two seconds, so the survival time shows 2.
        Scene.Wait(2.1f);
        EndRound();
        Assert.Equal(80, Items.bestScore);
        Assert.Equal("80", Gui.higheScoreEndGameTxt.text);
        Assert.True(Gui.statisticsPopUp.activeSelf && Gui.doubleXpPopup.activeSelf);
        Assert.Equal(("80", "2", "0", "0"), (Gui.yourScore.text, Gui.survivalTime.text, Gui.eatenEnemy.text, Gui.eatenMass.text));
        // Without doubling the round is worth 80 / 10 = 8 XP; doubled it is worth 16.
        Assert.Equal(8, Shown(Gui.noDoubleXpTxt.text));
        Assert.Equal(16, Shown(Gui.yesDoubleXpTxt.text));

        Assert.True(Scene.Tap("PopUps/doubleXpPopup/doubleBtn"));
        Assert.False(Gui.statisticsPopUp.activeSelf || Gui.doubleXpPopup.activeSelf);
        // 390 + 16 = 406 crosses one level, leaving 6 into level 5. The level-up adds 50 coins, to
        // 100, and unlocks skin 1.
        Assert.Equal((5, 6), (Items.currentXpLevel, Items.currentInterXp));
        Assert.Equal("0_1_", Items.unlockedExperienceSkins);
        Assert.Equal(100, Items.coinCountPlayerHas);
        Assert.True(Gui.popUpxpLevelReached.activeSelf && Gui.earnedSkinImage.gameObject.activeSelf);
        Assert.Contains("Rewards:VideoForXPbooster 1", Events);
        Assert.Contains("Purchase:InGameItem:UnlockedVeteranSkinsIDs:1", Events);
        // The XP bar texts update only after this wait.
        Scene.Wait(2.5f);
        Assert.Equal(("6", "5", "6"), (Gui.currentInterXpText.text, Gui.currentXpLevelText.text, Gui.nextXpLevelText.text));

        StartRound();
        EndRound();
        Assert.True(Scene.Tap("PopUps/doubleXpPopup/noBtn"));
        // A single round's XP, 90 / 10 = 9, is added once, on top of the 6.
        Assert.Equal(6 + 9, Items.currentInterXp); // level 5 starts at length 90
    }

    [Fact]
    public void FreeCoinsAddTwentyFiveAfterAVideoAPackIsAnsweredUnpaidAndACompletedPurchaseAddsItsCoins()
    {
        Launch();
        Assert.True(Scene.Tap("mainMenuPanel/videoButtons/freeGoldBtn"));
        Assert.Contains("[ads] rewarded video watched to the end", Log.ToString());
        Assert.Contains("Rewards:VideoForCoin 1", Events);
        // A watched video adds 25 coins to the starting 50.
        Assert.Equal("75", Gui.coinCountTxt.text);
        Assert.True(Active("PopUps/moreVideoPopUp"));
        Assert.True(Scene.Tap("PopUps/coinCountInterface"));
        Assert.True(Scene.Tap("CoinPanel/grid/pack2"));
        // Tapping a pack only logs that it was not paid; coins stay at 75.
        Assert.Contains("not paid", Log.ToString());
        Assert.Equal(75, Items.coinCountPlayerHas);
        var pack = new Product(new ProductDefinition("com.lanbenex.insatiaio.pack2", "com.lanbenex.insatiaio.pack2", ProductType.Consumable), new ProductMetadata(""), true);
        Game.GetComponent<InappController>().ProcessPurchase(new PurchaseEventArgs(pack));
        // The completed purchase of pack 2 adds 1300 coins (75 + 1300) and turns off ads.
        Assert.Equal(1375, Items.coinCountPlayerHas);
        Assert.True(Items.IsNoAds);
        Assert.Contains("Purchase:CoinWithMoney:Pack2BuyCount 1", Events);
    }

    /// <summary>Taps a shown button and returns what the game and the stand-ins printed meanwhile.</summary>
    static string Printed(string path)
    {
        // Clearing the log first leaves only what the tap itself printed.
        Log.GetStringBuilder().Clear();
        Assert.True(Scene.Tap(path));
        return Log.ToString();
    }

    [Fact]
    public void SkinPageAndCoinShopOpenAndCloseWithTheirAdsAndEventsAndTheFacebookButtonOpensItsPage()
    {
        Launch();
        Assert.Contains("PanelShowCount:FirstShowSkinPanelCount 1", Printed("mainMenuPanel/skinBtn"));
        Assert.True(Active("skinSelect"));
        string closed = Printed("skinSelect/close");
        // Closing the skin page shows an interstitial and hides the banner.
        Assert.Contains("[ads] interstitial 2", closed);
        Assert.Contains("[ads] banner hidden", closed);
        Assert.False(Active("skinSelect"));
        string again = Printed("mainMenuPanel/skinBtn");
        Assert.Contains("PanelShowCount:ShowSkinPanelFromIcon 1", again);
        // The second opening logs the from-icon event and not the first-show event.
        Assert.DoesNotContain("FirstShowSkinPanelCount", again);

        string shop = Printed("PopUps/coinCountInterface");
        Assert.Contains("PanelShowCount:ShowCoinPanelFromIcon 1", shop);
        Assert.Contains("[ads] banner shown", shop);
        Assert.True(Gui.coinBuyPanel.activeSelf);
        Assert.Contains("[ads] banner hidden", Printed("CoinPanel/CoinsTitle/close (1)"));
        Assert.False(Gui.coinBuyPanel.activeSelf);
        Assert.Contains("[open url] https://www.facebook.com/", Printed("mainMenuPanel/fbBtn"));
    }

    [Fact]
    public void SoundButtonTogglesTheSavedFlagAndTheBridgeAndBackCallsTheExitBridge()
    {
        Launch();
        // Taps the immediate-mode sound button near the bottom-left corner, measured from the
        // screen height.
        Scene.Gui(70, Screen.height - 90);
        Assert.Equal(1, PlayerPrefs.GetInt("CloseSound"));
        Assert.Contains("[java] org.roid.util.MediaSwitcher.stop", Log.ToString());
        Assert.Contains("关闭声音", GUI.drawn);
        StartRound();
        LoneBot();
        EatAnEgg();
        Assert.True(Me.score > 80);
        // With sound off, eating plays no sound.
        Assert.False(Gui.eatAudio.isPlaying);
        Scene.Key(KeyCode.Escape);
        Assert.Contains("[java] org.roid.sharp.ILBridge.exit", Log.ToString());
    }

    static AdvertisementManager LaunchWithAdServer(string folder)
    {
        IWebProxy proxy = HttpClient.DefaultProxy;
        // Port 0 lets the system pick a free port. With no folder, port 1 has no listener, so the
        // ad request fails.
        TcpListener server = folder == null ? null : AdServer.Start(folder, 0);
        int port = server == null ? 1 : ((IPEndPoint)server.LocalEndpoint).Port;
        // Routes the game's web requests to the local server as a proxy. The server accepts
        // absolute-form targets.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        try
        {
            Launch();
            // A short wait lets the ad JSON and images load; each request takes one frame.
            Scene.Wait(0.1f);
            return AdvertisementManager.instance;
        }
        finally
        {
            // Stops the server and restores the proxy even if Launch throws, so later tests do not
            // use it.
            server?.Stop();
            HttpClient.DefaultProxy = proxy;
        }
    }

    [Fact]
    public void CrossPromotionAdShowsFromTheAdServerAndOpensItsUrl()
    {
        // The ad-server folder, reached from the test output folder, holds ad.json and its images.
        string served = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/ads-server");
        AdvertisementManager ads = LaunchWithAdServer(served);
        Assert.True(ads.parent.activeSelf && ads.inView);
        Assert.Equal((64f, 32f), (ads.image.sprite.rect.width, ads.image.sprite.rect.height));
        // The 64×32 banner is shown at 600×300.
        Assert.Equal(new Vector2(600, 300), ((RectTransform)ads.image.transform).sizeDelta);
        Assert.Equal(16, ads.miniIcon.texture.width);
        Assert.True(Active("adIcon/icon"));
        Assert.Equal("Play Sample", ads.iconText.text);
        Assert.True(Scene.Tap("adPanel/banner"));
        Assert.Contains("[open url] https://ads.example/get-the-game", Log.ToString());
        Assert.False(ads.parent.activeSelf);
        ads.ShowAd();
        Assert.True(Scene.Tap("adPanel/close"));
        Assert.False(ads.parent.activeSelf);

        string folder = Directory.CreateTempSubdirectory().FullName;
        // A JSON whose yayinDurum is "false" and an empty answer both count as handled, with
        // nothing shown.
        foreach (string body in new[] { "{\"yayinDurum\":\"false\",\"banner\":\"b.png\",\"url\":\"u\"}", "" })
        {
            File.WriteAllText(Path.Combine(folder, "ad.json"), body);
            ads = LaunchWithAdServer(folder);
            Assert.True(ads.isShown);
            Assert.False(ads.parent.activeSelf || Active("adIcon"));
        }
        ads = LaunchWithAdServer(null);
        Assert.True(ads.isShown);
        Assert.False(ads.parent.activeSelf);
    }

    [Fact]
    public void CoinsXpAndBestScoreSurviveARestart()
    {
        string prefs = Path.GetTempFileName();
        // Points the game's saved settings at a fresh temp file.
        Launch(prefs);
        Scene.Tap("mainMenuPanel/videoButtons/freeGoldBtn");
        StartRound();
        EndRound();
        Scene.Tap("PopUps/doubleXpPopup/noBtn");
        // Writes the values to the file so the second Launch reads them back.
        PlayerPrefs.Save();
        Launch(prefs);
        Assert.Equal(("75", "80", "8"), (Gui.coinCountTxt.text, Gui.higheScoreEndGameTxt.text, Gui.currentInterXpText.text));
        // Each launch adds one to the open count.
        Assert.Equal(2, PlayerPrefs.GetInt("gameOpenCount"));
        File.Delete(prefs);
    }
}
