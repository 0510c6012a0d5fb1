/*
 * Keeps the list of bricks that GameMan renders and updates each frame and that other objects test
 * their rectangles against. Update removes bricks flagged destroyed. CollisionCheck reports a hit
 * and can set a brick bouncing with a power-up spawn. BlockBouncing asks whether any hit brick is
 * currently bouncing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame3;

namespace Object
{
    /// <summary>
    /// Holds the bricks. NumOfBricks is static; it is decreased here and cleared by Empty.
    /// </summary>
    public class BrickGenerator
    {
        public List<Brick> BrickList = new List<Brick>();
        public static int NumOfBricks;
        public void Render(Game1 g)
        {
            foreach (Brick me in BrickList)
            {
                me.Render(g);
            }
        }
        public void Update(Game1 g)
        {
            // The loop runs over a copy, so removing a destroyed brick does not end the pass.
            try
            {
                // An exception from any brick's Update is swallowed by the empty catch, so the
                // remaining bricks skip this frame.
                foreach (Brick me in BrickList.ToArray())
                {
                    me.Update(g);
                    if (me.state.isDestroyed)
                    {
                        // NumOfBricks drops by one for each destroyed brick removed.
                        NumOfBricks--;
                        BrickList.Remove(me);
                    }
                }
            }
            catch
            {
            }

        }

        public void Empty()
        {
            // Replaces the list rather than clearing it; the static count is zeroed with it.
            BrickList = new List<Brick>();
            NumOfBricks = 0;
        }
        /// <summary>
        /// Stops at the first intersecting brick. With doBounce false it only tests. With doBounce
        /// true it starts that brick bouncing and spawns one random power-up, which is skipped if
        /// the brick is already bouncing.
        /// </summary>
        public bool CollisionCheck(Game1 g,Microsoft.Xna.Framework.Rectangle position, bool doBounce)
        {
            foreach (Brick me in BrickList)
            {
                if (position.Intersects(me.position))
                {
                    if (doBounce && !me.state.isBouncing)
                    {
                        me.state.isBouncing = doBounce;
                        PowerUp.SpawnRandom(g, me.position);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Unlike CollisionCheck, it keeps looking past hit bricks that are not bouncing, returning
        /// true if any hit brick is bouncing.
        /// </summary>
        public bool BlockBouncing(Microsoft.Xna.Framework.Rectangle position)
        {
            foreach (Brick me in BrickList)
            {
                if (position.Intersects(me.position))
                {
                    if (me.state.isBouncing)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
