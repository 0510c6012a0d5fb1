/*
 * Drives a real game through each feature with the Driver helpers. Most tests start play with
 * Driver.Play, then set keys or edit game and level state directly, advance GameMan frames with
 * Step, and assert on state, timers or pixels read back from the last drawn frame. Whole frames
 * through Frames are used wherever menus, transitions or drawing must run. The objects that Level
 * returns are the running level's own, so changing their flags changes play at once. Tests that
 * change the current directory restore it in finally, because level data is read from there.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Object;
using WindowsGame3;
using Xunit;

/// <summary>One test for each job in shared/JOBS.md.</summary>
public class JobTests
{
    [Fact]
    public void StartShowsTitleMenuWhoseCursorWrapsAndZChooses()
    {
        // Start leaves the game on the title after one whole frame, with no keys held.
        using var g = Driver.Start();
        Assert.Equal(800, g.GraphicsDevice.PresentationParameters.BackBufferWidth);
        Assert.Equal(600, g.GraphicsDevice.PresentationParameters.BackBufferHeight);
        Assert.True(g.GameManager.gameState.Title);
        // The menu text at (400, 500) is looked for only after 25 drawn frames.
        g.Frames(25);
        Assert.True(g.TextAt(400, 500, 80, 48));
        // Down three times wraps from Exit to 1P Start, Up wraps back to Exit, Up again is 2P Start.
        foreach (var key in new[] { Keys.Down, Keys.Down, Keys.Down, Keys.Up, Keys.Up, Keys.Z })
            g.Press(key);
        // The 50 frames after Z give the choice time to change the state. isTwoPlayers being true
        // shows that the cursor ended on 2P Start.
        g.Frames(50);
        Assert.True(g.GameManager.gameState.Game);
        Assert.False(g.GameManager.gameState.Title);
        Assert.True(g.GameManager.isTwoPlayers);

        // Entries 10 px apart, not a multiple of the cursor's 4 px step: the cursor still comes to rest.
        var menu = new Menus.Menu(g, new Rectangle(0, 0, 100, 20), new Rectangle(0, 0, 100, 20), Vector2.Zero);
        menu.itemList.Add(new Menus.MenuItem(0, 0, "A", "a", true));
        menu.itemList.Add(new Menus.MenuItem(0, 10, "B", "b", true));
        // Holds the given keys for that many frames and returns the id from the last Update. The
        // string "null" comes back only when frames is zero.
        string Run(int frames, params Keys[] keys)
        {
            Driver.Keys(keys);
            string id = "null";
            for (int i = 0; i < frames; i++)
                id = menu.Update(g);
            return id;
        }
        // Ten idle frames settle the cursor on A. Two frames of Down move the choice to B, and ten
        // more idle frames let the cursor, moving 4 px at a time toward y 10, come to rest there
        // before Z returns "b".
        Run(10);
        Run(2, Keys.Down);
        Run(10);
        Assert.Equal("b", Run(2, Keys.Z));
        // Clears the keys so none stays held after the test.
        Driver.Keys();
    }

    [Fact]
    public void OnePlayerStartRunsTransitionAndShowsLevelOneAndHud()
    {
        using var g = Driver.Start();
        g.Frames(25);
        // Z chooses the first entry, 1P Start.
        g.Press(Keys.Z);
        g.Frames(50);
        // A transition is still running 50 frames after the choice, and FinishTransition runs it
        // out.
        Assert.True(Transition.isRunning);
        g.FinishTransition();
        var m = g.GameManager;
        Assert.True(m.gameState.Game);
        Assert.False(m.isTwoPlayers);
        Assert.True(m.player.useKeyboard);
        Assert.Equal(1, m.curLevel);
        // A new game gives player one 5 lives and a score of 0.
        Assert.Equal(5, GameData.PlayerStats.Lives[0]);
        Assert.Equal(0, GameData.PlayerStats.score[0]);
        Assert.True(m.isbetweenLevels);
        // Text must show at (10, 25) and in the middle at (300, 300), while the second HUD area at
        // (180, 25) stays blank in one-player play.
        Assert.True(g.TextAt(10, 25, 60, 24));
        Assert.True(g.TextAt(300, 300, 140, 14));
        Assert.False(g.TextAt(180, 25, 60, 24));
    }

    [Fact]
    public void TwoPlayerStartBindsSecondPlayerToGamepadAndShowsBothInHud()
    {
        using var g = Driver.Play(true);
        var m = g.GameManager;
        // Player two reads gamepad one, not the keyboard, so keyboard Right in the next steps
        // moves only player one.
        Assert.False(m.player2.useKeyboard);
        Assert.Equal(PlayerIndex.One, m.player2.playerindex);
        Assert.Equal(5, GameData.PlayerStats.Lives[1]);
        int x1 = m.player.position.X, x2 = m.player2.position.X;
        Driver.Keys(Keys.Right);
        g.Step(20);
        Driver.Keys();
        Assert.True(m.player.position.X > x1);
        Assert.Equal(x2, m.player2.position.X);
        // One whole frame draws the HUD so that both players' areas can be read back.
        g.Frames(1);
        Assert.True(g.TextAt(10, 25, 60, 24));
        Assert.True(g.TextAt(180, 25, 60, 24));
    }

    [Fact]
    public void ExitFromTitleMenuAndFromGameOverMenuClosesTheProgram()
    {
        // From 1P Start, Up wraps to Exit, and Exiting must be raised within the 55 frames after
        // Z.
        using (var g = Driver.Start())
        {
            bool exiting = false;
            g.Exiting += (s, e) => exiting = true;
            g.Frames(25);
            g.Press(Keys.Up);
            g.Press(Keys.Z);
            g.Frames(55);
            Assert.True(exiting);
        }
        using (var g = Driver.Play(false))
        {
            bool exiting = false;
            g.Exiting += (s, e) => exiting = true;
            // Setting GameOver directly brings up the game over menu, where two presses of Down
            // reach Exit, its third entry.
            g.GameManager.gameState.GameOver = true;
            g.Frames(25);
            g.Press(Keys.Down);
            g.Press(Keys.Down);
            g.Press(Keys.Z);
            g.Frames(55);
            Assert.True(exiting);
        }
    }

    [Fact]
    public void ArrowsRunZJumpsBricksBlockAndHeadButtBouncesBrick()
    {
        using var g = Driver.Play(false);
        var p = g.GameManager.player;
        // The standing player's bottom is at 568, and the jump check below takes 537 as its
        // standing top.
        Assert.Equal(568, p.position.Bottom);
        Assert.True(p.state.isStanding);
        int x = p.position.X;
        Driver.Keys(Keys.Right);
        g.Step(15);
        Assert.True(p.position.X > x);
        x = p.position.X;
        Driver.Keys(Keys.Left);
        g.Step(30);
        Assert.True(p.position.X < x);
        Driver.Keys();
        // Under the left run of the lowest platform, whose bricks span y 418 to 450.
        p.position.X = 200;
        // Twenty steps let the player settle at X 200 before the jump.
        g.Step(20);
        // These are the bricks of the row at y 418 that overlap the player sideways. Any one of
        // them bouncing counts as the head butt.
        var above = g.GameManager.BrickMan.BrickList.Where(b => b.position.Y == 418 && b.position.X < p.position.Right && b.position.Right > p.position.X).ToList();
        bool bounced = false, jumpSound = false;
        int top = p.position.Y;
        Driver.Keys(Keys.Z);
        // Z is held for 30 steps while the highest point is tracked. The two flags are ORed in, so
        // a single step with either set is enough.
        for (int i = 0; i < 30; i++)
        {
            g.Step(1);
            bounced |= above.Any(b => b.state.isBouncing);
            jumpSound |= p.isPlayingJump;
            top = Math.Min(top, p.position.Y);
        }
        Driver.Keys();
        Assert.True(jumpSound);
        Assert.True(bounced);
        // A top at or below 450, the row's bottom, shows the bricks stopped the jump. A top above
        // 497 shows a real rise of over 40 px from 537.
        Assert.True(top >= 450, "the brick stops the jump");
        Assert.True(top < 537 - 40);
    }

    [Fact]
    public void EnemiesSpawnInPairsFromTheSidesAsTheLevelSays()
    {
        using var g = Driver.Play(false);
        var em = g.GameManager.enemyManager;
        var lvl = g.Level();
        // Each case turns on one enemy kind in the level data and makes the respawn timer due. One
        // step must then spawn exactly two of that kind, the first at X under 100 and the second
        // over 700.
        foreach (var (z, q, s, kind) in new[] { (true, false, false, typeof(WalkingEnemy)), (false, true, false, typeof(JumpingEnemy)), (false, false, true, typeof(SkeletronEnemy)) })
        {
            em.Empty();
            (lvl.spawnCyberZombies, lvl.spawnJumpSquid, lvl.spawnSkellotron) = (z, q, s);
            em.RespawnTotalElapsed = em.RespawnTime;
            g.Step(1);
            var spawned = em.enemyList.Where(e => e.GetType() == kind).ToList();
            Assert.Equal(2, spawned.Count);
            Assert.True(spawned[0].position.X < 100);
            Assert.True(spawned[1].position.X > 700);
        }
        // The squid jumps again about a second after it lands.
        em.Empty();
        (lvl.spawnJumpSquid, lvl.spawnSkellotron) = (true, false);
        em.RespawnTotalElapsed = em.RespawnTime;
        g.Step(1);
        var squid = em.enemyList.OfType<JumpingEnemy>().First();
        // Its jump timer running out in the air, the squid from the left keeps going right.
        squid.TimeBetTotalElapsed = squid.TimeBetweenJumps;
        int x = squid.position.X;
        g.Step(5);
        Assert.True(squid.position.X > x);
        // After 40 more steps the squid counts as landed. Within the next 120 steps, 2 s at 1/60 s
        // each, it must rise above that Y.
        g.Step(40);
        int landed = squid.position.Y, highest = landed;
        for (int i = 0; i < 120; i++)
        {
            g.Step(1);
            highest = Math.Min(highest, squid.position.Y);
        }
        Assert.True(highest < landed);
        // Enemies made with the constructors that take no direction can be drawn.
        em.enemyList.Add(new WalkingEnemy(g, new Rectangle(300, 50, 19, 31)));
        em.enemyList.Add(new SkeletronEnemy(g, new Rectangle(400, 50, 19, 34)));
        g.Frames(1);
    }

    [Fact]
    public void PowerUpsComeFromBumpedBricksAndDefeatedEnemiesAndAreCollectedByTouch()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        // Each of the first 60 bricks is bumped as if hit from below.
        var bricks = m.BrickMan.BrickList.Take(60).ToList();
        foreach (var b in bricks)
            m.BrickMan.CollisionCheck(g, b.position, true);
        var fromBricks = m.enemyManager.enemyList.OfType<PowerUp>().ToList();
        Assert.NotEmpty(fromBricks);
        // Each power-up sits at its brick's X and 32 px above the brick's top, and is one of the
        // two kinds.
        Assert.All(fromBricks, p => Assert.Contains(bricks, b => b.position.X == p.position.X && b.position.Y - 32 == p.position.Y));
        Assert.All(fromBricks, p => Assert.True(p is Invincible || p is ExtraLife));

        m.enemyManager.Empty();
        // A stunned enemy laid on the player is defeated in one step. It leaves an Invincible at
        // its X, 19 wide, within 1 px of its Y.
        var e = g.Enemy(m.player.position.X, m.player.position.Y);
        var at = e.position;
        e.state.isStunned = true;
        g.Step(1);
        var left = Assert.Single(m.enemyManager.enemyList.OfType<Invincible>());
        Assert.Equal(new Point(at.X, 19), new Point(left.position.X, left.position.Width));
        Assert.InRange(left.position.Y, at.Y - 1, at.Y + 1);
        Assert.False(m.player.state.isInvulnerable);
        // Moving the power-up onto the player collects it within two steps: the player turns
        // invulnerable and the power-up leaves the list.
        left.position = m.player.position;
        g.Step(2);
        Assert.True(m.player.state.isInvulnerable);
        Assert.DoesNotContain(left, m.enemyManager.enemyList);
    }

    [Fact]
    public void KilledPlayerFallsOffLosesALifeAndRespawnsInvulnerable()
    {
        using var g = Driver.Play(false);
        var p = g.GameManager.player;
        // An enemy that is not stunned, laid on the player, kills the player on the next step.
        g.Enemy(p.position.X, p.position.Y);
        g.Step(1);
        Assert.True(p.state.isDying);
        g.Step(1);
        // One step after dying starts, isPlayingWalk is the value checked for the death sound.
        Assert.True(p.isPlayingWalk, "death sound");
        Assert.True(p.playerPart.isEmitting, "particles");
        // Dying ends within 300 steps. After it one life is gone, the player is invulnerable and
        // back inside X 396 to 416, Y 400 to 420.
        g.StepUntil(() => !p.state.isDying);
        Assert.False(p.state.isDying);
        Assert.Equal(4, GameData.PlayerStats.Lives[0]);
        Assert.True(p.state.isInvulnerable);
        Assert.InRange(p.position.X, 396, 416);
        Assert.InRange(p.position.Y, 400, 420);
        Assert.False(g.GameManager.gameState.GameOver);
    }

    [Fact]
    public void DefeatingTheLevelsEnemiesEndsItAndStartsTheNextLevel()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        // One kill short of numOfEnemies, so defeating the stunned enemy meets the level's count.
        m.enemyManager.EnemiesKilled = g.Level().numOfEnemies - 1;
        var e = g.Enemy(m.player.position.X, m.player.position.Y);
        e.state.isStunned = true;
        g.StepUntil(() => Transition.isRunning);
        Assert.True(e.state.isDead);
        Assert.True(Transition.isRunning);
        // The level number is already 2, and the enemy list already cleared, while the transition
        // is still running.
        Assert.Equal(2, m.curLevel);
        Assert.Empty(m.enemyManager.enemyList);
        g.FinishTransition();
        // After the transition, the between-levels text at (300, 300) shows again.
        Assert.True(m.isbetweenLevels);
        Assert.True(g.TextAt(300, 300, 140, 14));
    }

    [Fact]
    public void BossLevelShowsTheDarklordCyclingPhasesAndFiring()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        var lvl = g.Level();
        // Flags set on the level make the next step spawn the darklord, with no zombies beside it.
        lvl.isBossLevel = true;
        lvl.spawnCyberZombies = false;
        g.Step(1);
        var boss = Assert.Single(m.enemyManager.enemyList.OfType<GhastlyDarklord>());
        // One 3 s frame brings a first volley of 8 projectiles. A 1.1 s frame then puts the boss
        // at X 90, a 4 s frame at 630 with one projectile more (9), and another 4 s frame at 350.
        g.Step(1, 3f);
        Assert.Equal(8, m.enemyManager.enemyList.OfType<GhastlyProjectile>().Count());
        g.Step(1, 1.1f);
        Assert.Equal(90, boss.position.X);
        g.Step(1, 4f);
        Assert.Equal(630, boss.position.X);
        Assert.Equal(9, m.enemyManager.enemyList.OfType<GhastlyProjectile>().Count());
        g.Step(1, 4f);
        Assert.Equal(350, boss.position.X);
        // While invulnerable, the player stuns the boss by touch instead of dying. The stun scores
        // 100 and the level stays at 1.
        m.player.state.isInvulnerable = true;
        m.player.position.Location = boss.position.Location;
        g.Step(1);
        Assert.True(boss.state.isStunned);
        Assert.Equal(100, GameData.PlayerStats.score[0]);
        Assert.Equal(1, m.curLevel);
    }

    [Fact]
    public void FireballLevelBouncesTheBallThatFiresRingsEveryThreeSeconds()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        var ball = m.ball.position;
        // While hasFireballs is false, a 3 s frame leaves the ball in place and fires nothing.
        g.Step(1, 3f);
        Assert.Equal(ball, m.ball.position);
        Assert.Empty(m.enemyManager.enemyList.OfType<GhastlyProjectile>());
        g.Level().hasFireballs = true;
        // Once it is set, 2 s moves the ball but fires nothing, and 1 s more makes 3 s and fires a
        // ring of 8.
        g.Step(1, 2f);
        Assert.NotEqual(ball, m.ball.position);
        Assert.Empty(m.enemyManager.enemyList.OfType<GhastlyProjectile>());
        g.Step(1, 1f);
        Assert.Equal(8, m.enemyManager.enemyList.OfType<GhastlyProjectile>().Count());
        // The ball stops at the first live brick in its way, the lowest platform's left run at y 418.
        m.ball.position = new Rectangle(200, 380, 32, 32);
        (m.ball.speedx, m.ball.speedy) = (0, 5);
        // With speedy 5 and no sideways speed, ten steps would carry the ball well past y 418
        // unless the brick stops it. The range lets it rest a few px above the top.
        g.Step(10);
        Assert.InRange(m.ball.position.Bottom, 414, 418);
        // A particle of the trail that dies leaves the others moving in the same frame.
        var trail = new ParticleEngine(g, new Rectangle(0, 0, 32, 600)) { isEmitting = false };
        var dying = new Particle(trail, 0, 1, Color.White, 255, Rectangle.Empty, Rectangle.Empty, 1);
        var moving = new Particle(trail, 50, 1, Color.White, 255, Rectangle.Empty, new Rectangle(100, 0, 1, 1), 1);
        trail.ParticleCollection.AddRange(new[] { dying, moving });
        trail.Update(g, 0);
        // One update with emitting off removes the dying particle and still moves the other to X
        // 1.
        Assert.Equal(new[] { moving }, trail.ParticleCollection);
        Assert.Equal(1, moving.position.X);
    }

    [Fact]
    public void EnterPausesAndResumesPlay()
    {
        using var g = Driver.Play(false);
        var p = g.GameManager.player;
        Driver.Keys(Keys.Enter);
        // Enter is held for one step and then replaced by Right. The pause sees a single press,
        // and Right is held while play is paused.
        g.Step(1);
        Driver.Keys(Keys.Right);
        g.Step(1);
        Assert.True(g.GameManager.gameState.PauseUpdate);
        int x = p.position.X;
        g.Step(15);
        // Fifteen paused steps leave X unchanged. A second Enter press resumes play, and Right
        // moves the player again.
        Assert.Equal(x, p.position.X);
        Driver.Keys(Keys.Enter);
        g.Step(1);
        Driver.Keys(Keys.Right);
        g.Step(15);
        Driver.Keys();
        Assert.False(g.GameManager.gameState.PauseUpdate);
        Assert.True(p.position.X > x);
    }

    [Fact]
    public void LastLifeLostShowsGameOverMenuAndPlayAgainStartsANewGame()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        // With one life left, the enemy's touch ends the game, and GameOver is already set once
        // the transition starts.
        GameData.PlayerStats.Lives[0] = 1;
        g.Enemy(m.player.position.X, m.player.position.Y);
        g.StepUntil(() => Transition.isRunning);
        Assert.True(m.gameState.GameOver);
        g.FinishTransition();
        Assert.False(m.gameState.Game);
        g.Frames(25);
        // After the transition the game over menu's text shows. Down to its second entry and then
        // Z start a new game.
        Assert.True(g.TextAt(400, 500, 100, 48));
        g.Press(Keys.Down);
        g.Press(Keys.Z);
        g.Frames(50);
        Assert.False(m.gameState.GameOver);
        Assert.True(m.gameState.Game);
        // The new game restores 5 lives, an empty enemy list and the full brick count.
        Assert.Equal(5, GameData.PlayerStats.Lives[0]);
        Assert.Empty(m.enemyManager.enemyList);
        Assert.Equal(m.BrickMan.BrickList.Count, BrickGenerator.NumOfBricks);
    }

    [Fact]
    public void ReachingLevel48ShowsTheWinScreenWithTheSameMenu()
    {
        using var g = Driver.Play(false);
        var m = g.GameManager;
        // Level 47 with its kill count met moves on in one step to 48, which ends in the win
        // screen.
        m.curLevel = 47;
        m.enemyManager.EnemiesKilled = g.Level().numOfEnemies;
        g.Step(1);
        Assert.Equal(48, m.curLevel);
        g.FinishTransition();
        Assert.True(m.gameState.GameOver);
        Assert.False(m.gameState.Game);
        var win = g.Content.Load<Texture2D>("winscreen");
        var texel = new Color[1];
        // The win texture's centre texel must match the back buffer at (400, 300), the middle of
        // the 800 by 600 screen.
        win.GetData(0, new Rectangle(win.Width / 2, win.Height / 2, 1, 1), texel, 0, 1);
        var px = new Color[1];
        g.GraphicsDevice.GetBackBufferData(new Rectangle(400, 300, 1, 1), px, 0, 1);
        Assert.Equal(texel[0], px[0]);
        g.Frames(25);
        // Z on the first entry leads back to the title.
        g.Press(Keys.Z);
        g.Frames(50);
        Assert.True(m.gameState.Title);
        Assert.False(m.gameState.GameOver);
    }

    [Fact]
    public void LevelDataFileIsReadAtStartAndDrivesTheLevel()
    {
        // Level data is read from the current directory, so a one-level file is written to a fresh
        // temp directory that becomes current for this test.
        string dir = Directory.CreateTempSubdirectory().FullName, cwd = Environment.CurrentDirectory;
        File.WriteAllText(Path.Combine(dir, "leveldata.dat"),
            "<LevelData><levelList><Level><numOfEnemies>3</numOfEnemies><spawnJumpSquid>true</spawnJumpSquid>" +
            "<hasFireballs>true</hasFireballs><isBossLevel>true</isBossLevel></Level></levelList></LevelData>");
        Environment.CurrentDirectory = dir;
        try
        {
            using var g = Driver.Play(false);
            var m = g.GameManager;
            // The file's one level drives play: 3 enemies, the darklord present, the ball away
            // from (368, 300), and two squids when a respawn is due.
            Assert.Equal(3, g.Level().numOfEnemies);
            Assert.Single(m.enemyManager.enemyList.OfType<GhastlyDarklord>());
            Assert.NotEqual(new Point(368, 300), m.ball.position.Location);
            m.enemyManager.RespawnTotalElapsed = m.enemyManager.RespawnTime;
            g.Step(1);
            Assert.Equal(2, m.enemyManager.enemyList.OfType<JumpingEnemy>().Count());
        }
        finally
        {
            // Restoring the directory in finally lets later tests read the usual level data.
            Environment.CurrentDirectory = cwd;
        }
    }
}
