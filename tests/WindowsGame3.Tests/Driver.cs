using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Object;
using WindowsGame3;
using Xunit;

// Each game owns the window and part of the game state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a real Game1 under the test: whole loop frames (update and draw) through RunOneFrame, or
/// GameMan frames of a chosen length, as Game1.Update runs them while no transition is on.
/// Keys reach the game through MonoGame's own keyboard state, where the window would put them.
/// </summary>
static class Driver
{
    static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic);

    static readonly Type openAL = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController");

    public static void Keys(params Keys[] keys) => setKeys.Invoke(null, new object[] { new List<Keys>(keys) });

    public static Game1 Start()
    {
        Transition.isRunning = false;
        EnemyManager.GhastlyDead = false;
        Keys();
        var g = new Game1();
        g.RunOneFrame();
        // A disposed game shuts the sound system down; the next game in this process brings it back.
        openAL.GetMethod("EnsureInitialized").Invoke(null, null);
        return g;
    }

    /// <summary>The state the title menu's 1P or 2P choice sets.</summary>
    public static Game1 Play(bool twoPlayers)
    {
        var g = Start();
        var m = g.GameManager;
        m.isTwoPlayers = twoPlayers;
        m.NewGame(g);
        m.gameState.Title = false;
        m.gameState.Game = true;
        g.Step(20);
        return g;
    }

    public static void Frames(this Game1 g, int n)
    {
        for (int i = 0; i < n; i++)
        {
            g.ResetElapsedTime();
            g.RunOneFrame();
        }
    }

    /// <summary>n GameMan frames of the given length; a running transition takes whole frames.</summary>
    public static void Step(this Game1 g, int n, float seconds = 1f / 60)
    {
        for (int i = 0; i < n; i++)
        {
            if (Transition.isRunning)
            {
                g.Frames(1);
                continue;
            }
            g.gametimer = seconds;
            g.GameManager.Update(g);
        }
    }

    /// <summary>GameMan frames until done holds, 300 at the most.</summary>
    public static void StepUntil(this Game1 g, Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
            g.Step(1);
    }

    public static void FinishTransition(this Game1 g)
    {
        for (int i = 0; i < 1000 && Transition.isRunning; i++)
            g.Frames(1);
        Assert.False(Transition.isRunning);
    }

    /// <summary>Holds a key for the two frames a menu needs, then lets the cursor come to rest.</summary>
    public static void Press(this Game1 g, Keys key)
    {
        Keys(key);
        g.Frames(2);
        Keys();
        g.Frames(10);
    }

    /// <summary>Whether the last drawn frame has white (text) pixels in the area.</summary>
    public static bool TextAt(this Game1 g, int x, int y, int w, int h)
    {
        var px = new Color[w * h];
        g.GraphicsDevice.GetBackBufferData(new Rectangle(x, y, w, h), px, 0, px.Length);
        return Array.Exists(px, c => c.R > 200 && c.G > 200 && c.B > 200);
    }

    public static WalkingEnemy Enemy(this Game1 g, int x, int y)
    {
        var e = new WalkingEnemy(g, new Rectangle(x, y, 19, 31), false, false);
        g.GameManager.enemyManager.enemyList.Add(e);
        return e;
    }

    public static Data.Level Level(this Game1 g) => Data.Level.data.levelList[g.GameManager.curLevel - 1];
}
