/*
 * Checks game rules through the Play helpers. Each test relaunches the game with a fixed seed and
 * starts a round. It then lays snakes at chosen spots and steps frames or waits. Finally it reads
 * positions, collision-grid entries, scores and XP state. The XP tests play whole rounds, from the
 * start tap to the declined revive, so each round adds the same XP.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules the jobs rest on: the snake's body and grid entries, cutting, the field's edge and XP levels.
/// </summary>
public class RuleTests
{
    [Fact]
    public void TheHeadStopsAtTheFieldsEdge()
    {
        Launch();
        StartRound();
        // From 99.5 heading right, a second of movement would carry the head past 100, so landing
        // on exactly 100 shows x is clamped at the edge; y is clamped at 0 the same way below.
        Place(Me, 99.5f, 50, Vector3.right, 80);
        Scene.Wait(1);
        Assert.Equal(100f, Me.Position.x);
        Place(Me, 50, 0.5f, -Vector3.up, 80);
        Scene.Wait(1);
        Assert.Equal(0f, Me.Position.y);
    }

    [Fact]
    public void BodyFollowsThePathAtFixedSpacingWithItsGridEntriesAndGrowsAPartPerTenScore()
    {
        Launch();
        StartRound();
        LoneBot();
        Place(Me, 50, 40, Vector3.up, 80);
        Scene.Wait(2);
        // Spacing is checked only between body parts, from the gap after index 1 on; the head's
        // gap is left out.
        for (int i = 2; i < Me.bodyParts.Count; i++)
            Assert.Equal(Player.PartSpacing, (Me.bodyParts[i].Position - Me.bodyParts[i - 1].Position).magnitude, 2);
        // The head has no grid entry, only each part after it. The map is indexed y*100+x, so
        // cells are one unit wide on a 100-wide field.
        Assert.Equal(Me.bodyParts.Count - 1, Entries(c => c.playerID == Me.playerID));
        Assert.All(Me.bodyParts.Skip(1), part => Assert.Contains(CollisionSystem.instance.map[(int)part.Position.y * 100 + (int)part.Position.x], c => c.playerID == Me.playerID));

        float size = Me.bodySize;
        Me.Earn(25);
        // One part per ten score plus the head; for example, a score of 105 gives 11.
        Assert.Equal(Me.score / 10 + 1, Me.bodyParts.Count);
        Assert.True(Me.bodySize > size);
        Assert.All(Me.bodyParts, part => Assert.Equal(Me.bodySize, part.Scale));

        int score = Me.score;
        Me.Loose(5);
        Frame();
        Assert.Equal(5, Me.bodyParts.Count);
        // Losing cuts back to five parts and takes ten score per removed part: from 105, 10 - 4 =
        // 6 parts go, leaving 45.
        Assert.Equal(score - (score / 10 - 4) * 10, Me.score);
        Assert.Equal(4, Entries(c => c.playerID == Me.playerID));
        // Losing with 0 removes every grid entry the snake has.
        Me.Loose(0);
        Assert.Equal(0, Entries(c => c.playerID == Me.playerID));
    }

    [Fact]
    public void ASmallerHeadCutsNothingAndAKillByThePlayerCounts()
    {
        Launch();
        // The smaller bot runs into the local snake's body below its head; 21 parts is 200/10 + 1,
        // so nothing was cut.
        Player bot = Crash(200, 47.4f, 80);
        Assert.Equal(21, Me.bodyParts.Count);

        Place(bot, 50, 50, Vector3.up, 80);
        // With the roles swapped, the local head runs into the bot's body, and that kill is
        // counted.
        Place(Me, 48.8f, 49.4f, Vector3.right, 200);
        Frame();
        Assert.True(bot.isDead);
        Assert.Equal(1, XpManager.instance.eatenEnemyCount);
    }

    [Fact]
    public void ABoostEndsByItselfAndTheHeadAnimationRestartsRatherThanStacks()
    {
        Launch();
        StartRound();
        Me.StartFireJoystick();
        Assert.Equal(Player.BoostSpeed, Me.speedScale);
        Scene.Wait(Player.BoostSeconds + 0.1f);
        Assert.Equal(Player.NormalSpeed, Me.speedScale);

        Me.PlayBoynuzAnimation();
        Frame();
        float once = Me.head.Transform.localScale.x;
        Assert.True(once > Me.head.Scale);
        // Two more calls before a frame leave the scale at the one-call value, so a call restarts
        // the animation.
        Me.PlayBoynuzAnimation();
        Me.PlayBoynuzAnimation();
        Frame();
        Assert.Equal(once, Me.head.Transform.localScale.x, 3);
        Scene.Wait(0.5f);
        Assert.Equal(Me.head.Scale, Me.head.Transform.localScale.x, 3);
    }

    // Plays a round worth 8 XP from the given level and XP, and takes the XP once.
    static void RoundFrom(int level, int xp)
    {
        (Items.currentXpLevel, Items.currentInterXp) = (level, xp);
        StartRound();
        EndRound();
        // This tap's result is not asserted.
        Scene.Tap("PopUps/doubleXpPopup/noBtn");
    }

    [Theory]
    [InlineData(1, 92, 2, 0)]
    [InlineData(1, 91, 1, 99)]
    public void TheLevelRisesWhenItsXpIsReached(int level, int xp, int newLevel, int left)
    {
        Launch();
        RoundFrom(level, xp);
        Assert.Equal((newLevel, left), (Items.currentXpLevel, Items.currentInterXp));
        Assert.Equal(newLevel > level, Gui.popUpxpLevelReached.activeSelf);
    }

    [Fact]
    public void TheLastVeteranSkinUnlocksAtLevelHundredAndNoneAfterIt()
    {
        Launch();
        // Adding the round's 8 reaches level 100 exactly.
        RoundFrom(99, 99 * 100 - 8);
        Assert.Equal(100, Items.currentXpLevel);
        Assert.EndsWith("_20_", Items.unlockedExperienceSkins);
        Assert.True(Gui.earnedSkinImage.gameObject.activeSelf);

        // Past level 100, the skin list stays as it was and the star image shows instead.
        RoundFrom(104, 104 * 100 - 8);
        Assert.Equal(105, Items.currentXpLevel);
        Assert.EndsWith("_20_", Items.unlockedExperienceSkins);
        Assert.False(Gui.earnedSkinImage.gameObject.activeSelf);
        Assert.True(Gui.xpLevelStarImage.activeSelf);
    }
}
