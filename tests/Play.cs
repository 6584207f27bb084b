using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start program does, with a fixed seed, and sets up places on the field.
/// </summary>
static class Play
{
    public static StringWriter Log;
    public static GameManager Game => GameManager.instance;
    public static Player Me => GameManager.instance.myPlayer;
    public static GUiManager Gui => GameManager.instance.guiManager;

    /// <summary>Loads the scene and runs its first frame; settings come from the file, or start empty.</summary>
    public static void Launch(string prefsFile = null)
    {
        UnityEngine.Random.InitState(7);
        PlayerPrefs.UseFile(prefsFile);
        Log = new StringWriter();
        Console.SetOut(Log);
        GameAnalyticsSDK.GameAnalytics.events.Clear();
        Scene.Load();
        Engine.Frame(Scene.FrameTime);
    }

    public static void StartRound(bool rewarded = false) =>
        Assert.True(Scene.Tap(rewarded ? "mainMenuPanel/videoButtons/videoBtn" : "mainMenuPanel/playBtn"));

    public static void Frame() => Engine.Frame(Scene.FrameTime);

    /// <summary>Takes all bots but one off the field and returns that one.</summary>
    public static Player LoneBot()
    {
        var bots = Game.allPlayers.Where(p => !p.IsPlayer()).ToList();
        foreach (Player p in bots.Skip(1))
        {
            CollisionSystem.instance.ClearPlayer(p.playerID);
            Game.allPlayers.Remove(p);
        }
        return bots[0];
    }

    /// <summary>Lays a snake anew with its head at x, y, its body straight behind the heading.</summary>
    public static void Place(Player p, float x, float y, Vector3 heading, int score)
    {
        CollisionSystem.instance.ClearPlayer(p.playerID);
        p.direction = heading;
        if (p.IsPlayer()) MoveJoystick.direction = heading;
        p.MyStart(new Vector2(x, y), score);
        p.RepositionBodyParts();
    }

    /// <summary>A round where the local snake, heading up from 50, 50, meets the lone bot heading right
    /// into it at height botY; one frame passes.</summary>
    public static Player Crash(int myScore, float botY, int botScore)
    {
        StartRound();
        Player bot = LoneBot();
        Place(Me, 50, 50, Vector3.up, myScore);
        Place(bot, 48.8f, botY, Vector3.right, botScore);
        Frame();
        return bot;
    }

    /// <summary>Lays the local snake just below an egg, heading up at it; one frame passes.</summary>
    public static ColInfo EatAnEgg()
    {
        ColInfo egg = CollisionSystem.instance.map.SelectMany(c => c).First(c => c.isStatic && c.go.activeSelf);
        Place(Me, egg.go.transform.position.x, egg.go.transform.position.y - 0.5f, Vector3.up, 80);
        Frame();
        return egg;
    }

    public static int Entries(Func<ColInfo, bool> which) => CollisionSystem.instance.map.Sum(cell => cell.Count(which));

    /// <summary>Kills the local snake, turns the revive down and waits out the game-over pause.</summary>
    public static void EndRound()
    {
        Me.Loose(1);
        Frame();
        Assert.True(Scene.Tap("PopUps/doubleXpPopup(Clone)/noBtn"));
        Scene.Wait(3.1f);
    }

    public static int Shown(string text) => int.Parse(text.TrimStart('+'));
}
