/*
 * Checks single game rules with the same Driver helpers. Each test sets up state directly (placed
 * enemies, spawned power-ups, lives, level flags), steps GameMan frames of chosen lengths and
 * asserts the outcome. Timed rules are tested through frame length: 130 steps of 1/60 s come to
 * just over 2 s, and a single step can stand for 2.5 s.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Object;
using WindowsGame3;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void BouncedBrickStunsTheEnemyOnItAndASkeletronOnlyFromTheSecondBump()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        // Both stand still on the left run of the lowest platform, whose top is at y 418.
        var walker = new WalkingEnemy(g, new Rectangle(100, 387, 19, 31), false, false);
        var skeletron = new SkeletronEnemy(g, new Rectangle(200, 384, 19, 34), false, false);
        m.enemyManager.enemyList.AddRange(new MovingObjects[] { walker, skeletron });
        g.Step(30);
        // A 1 by 1 bump at the enemy's X on the row at 418 bounces the brick under it.
        void Bump(MovingObjects e) => m.BrickMan.CollisionCheck(g, new Rectangle(e.position.X, 418, 1, 1), true);
        Bump(walker);
        Bump(skeletron);
        g.Step(1);
        Assert.True(walker.state.isStunned);
        // The first bump stuns the walker but not the skeletron. After 60 steps, a second bump
        // does stun it.
        Assert.False(skeletron.state.isStunned);
        g.Step(60);
        Bump(skeletron);
        g.Step(1);
        Assert.True(skeletron.state.isStunned);
    }

    [Fact]
    public void TouchingAStunnedEnemyDefeatsItForAHundredAndAnyOtherKillsUnlessInvulnerable()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        var p = m.player;
        var stunned = g.Enemy(p.position.X, p.position.Y);
        stunned.state.isStunned = true;
        g.Step(1);
        // Touching a stunned enemy scores 100 and starts its death, not the player's.
        Assert.Equal(100, GameData.PlayerStats.score[0]);
        Assert.True(stunned.state.isDying);
        Assert.False(p.state.isDying);
        // It leaves the list within 300 steps and counts as one kill.
        g.StepUntil(() => !m.enemyManager.enemyList.Contains(stunned));
        Assert.DoesNotContain(stunned, m.enemyManager.enemyList);
        Assert.Equal(1, m.enemyManager.EnemiesKilled);

        m.enemyManager.Empty();
        g.Enemy(p.position.X, p.position.Y);
        // While invulnerable the player survives 5 steps on an enemy. Once the flag is cleared,
        // one step kills the player and adds no score.
        p.state.isInvulnerable = true;
        g.Step(5);
        Assert.False(p.state.isDying);
        p.state.isInvulnerable = false;
        g.Step(1);
        Assert.True(p.state.isDying);
        Assert.Equal(100, GameData.PlayerStats.score[0]);
    }

    [Fact]
    public void ExtraLifeAddsALifeAndInvincibleLastsThreeSeconds()
    {
        using var g = Driver.Play(false);
        var p = g.GameManager.player;
        ExtraLife.Spawn(g, p.position);
        g.Step(1);
        // ExtraLife raises 5 lives to 6 and is removed on pickup.
        Assert.Equal(6, GameData.PlayerStats.Lives[0]);
        Assert.Empty(g.GameManager.enemyManager.enemyList);
        Invincible.Spawn(g, p.position);
        g.Step(1);
        Assert.True(p.state.isInvulnerable);
        // Invulnerability still holds after 2.5 s and has ended by 3.1 s.
        g.Step(1, 2.5f);
        Assert.True(p.state.isInvulnerable);
        g.Step(1, 0.6f);
        Assert.False(p.state.isInvulnerable);
    }

    [Fact]
    public void TwoPlayerGameIsOverOnlyWhenBothPlayersAreOutOfLives()
    {
        using var g = Driver.Play(true);
        var m = g.GameManager;
        GameData.PlayerStats.Lives[0] = GameData.PlayerStats.Lives[1] = 1;
        // Player two is moved to X 600, away from the enemy placed on player one.
        m.player2.position.X = 600;
        g.Enemy(m.player.position.X, m.player.position.Y);
        g.StepUntil(() => GameData.PlayerStats.Lives[0] == 0);
        Assert.Equal(0, GameData.PlayerStats.Lives[0]);
        // With player one out of lives, 5 more steps bring no game over and no transition.
        g.Step(5);
        Assert.False(m.gameState.GameOver);
        Assert.False(Transition.isRunning);
        g.Enemy(m.player2.position.X, m.player2.position.Y);
        // Only player two's last death starts the game-over transition.
        g.StepUntil(() => Transition.isRunning);
        Assert.Equal(0, GameData.PlayerStats.Lives[1]);
        Assert.True(m.gameState.GameOver);
    }

    [Fact]
    public void BossLosesOneLifePerStunAndItsDeathEndsTheLevel()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        var lvl = g.Level();
        lvl.isBossLevel = true;
        lvl.spawnCyberZombies = false;
        // The kill count is already met, yet the level stays at 1 while the boss lives.
        m.enemyManager.EnemiesKilled = lvl.numOfEnemies;
        g.Step(1);
        Assert.Equal(1, m.curLevel);
        var boss = m.enemyManager.enemyList.OfType<GhastlyDarklord>().Single();
        for (int stun = 1; stun <= 4; stun++)
        {
            Assert.False(boss.state.isDying);
            m.player.state.isInvulnerable = true;
            // Resetting the elapsed time keeps invulnerability from running out across the four
            // stuns.
            m.player.InvulnerableTotalElapsed = 0;
            m.player.position.Location = boss.position.Location;
            g.Step(1);
            Assert.True(boss.state.isStunned);
            // A stun lasts 2 s, however many frames the boss is touched or stunned in it.
            g.Step(130);
        }
        // The fourth stun leaves the boss dying. Up to ten 1 s frames let its death start the
        // transition to level 2, after which GhastlyDead is false again.
        Assert.True(boss.state.isDying);
        for (int i = 0; i < 10 && !Transition.isRunning; i++)
            g.Step(1, 1f);
        Assert.Equal(2, m.curLevel);
        Assert.False(EnemyManager.GhastlyDead);
    }

    [Fact]
    public void LevelDataLoadFailsWithoutTheFile()
    {
        string cwd = Environment.CurrentDirectory;
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        try
        {
            // With an empty temp directory as current, Init throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(Data.LevelData.Init);
        }
        finally
        {
            Environment.CurrentDirectory = cwd;
        }
    }
}
