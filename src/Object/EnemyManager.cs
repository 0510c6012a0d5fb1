/*
 * Holds every moving object in the enemy list, including power-ups and boss projectiles. Each
 * frame it spawns new enemies on a timer, updates them and removes the dead. Static counters are
 * shared with the enemy constructors, which increment NumberofEnemys and TotalEnemys, while Update
 * decrements NumberofEnemys and counts EnemiesKilled for GameMan's level check. Empty clears the
 * list and counters between levels, and the collision methods let objects test their rectangles
 * against the living members.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using WindowsGame3;

namespace Object
{
    public class EnemyManager
    {
        public List<MovingObjects> enemyList = new List<MovingObjects>();
        /// <summary>
        /// Respawn delay, compared against the sum of g.gametimer. That timer runs only while
        /// NumberofEnemys is at or below MinEnemys.
        /// </summary>
        public float RespawnTime = 5;
        public float RespawnTotalElapsed;
        private bool Monsters = true;
        private bool SpawnCyborgs=true;
        public int EnemiesKilled=0;
        public int EnemiesThisLevel=0;
        /// <summary>
        /// Raised by enemy constructors and lowered here on a death, so it counts live enemies but
        /// not projectiles or power-ups.
        /// </summary>
        public static int NumberofEnemys = 0;
        public static int TotalEnemys = 0;
        public static int MaxEnemys = 0;
        public static int MinEnemys = 6;
        private bool SpawnJumpers;
        private bool SpawnSkeletrons;
        private bool SpawnedSkeletronsLast = false;
        private bool SpawnedGhastly=false;
        /// <summary>
        /// GameMan reads it to end a boss level and clears it afterwards.
        /// </summary>
        public static bool GhastlyDead = false;
        public void Render(Game1 g)
        {
            foreach (Object.MovingObjects me in enemyList)
            {
                me.Render(g);
            }
        }
        public void Update(Game1 g)
        {
            // The spawn types are read from the current level's entry, at curLevel - 1.
            if (NumberofEnemys <= MinEnemys)
            {
                SpawnSkeletrons = Data.Level.data.levelList[g.GameManager.curLevel - 1].spawnSkellotron;
                SpawnJumpers = Data.Level.data.levelList[g.GameManager.curLevel - 1].spawnJumpSquid;
                SpawnCyborgs = Data.Level.data.levelList[g.GameManager.curLevel - 1].spawnCyberZombies;
                RespawnTotalElapsed += g.gametimer;
                // A wave spawns only after the delay passes. With RespawnTime 5 and MinEnemys 6, a
                // wave appears every 5 units of summed gametimer while 6 or fewer enemies are
                // alive.
                if (RespawnTotalElapsed > RespawnTime && Monsters)
                {
                    // Each wave is a pair: the enemy at x 50 gets the arguments false, true and
                    // the one at x 750 gets true, false, which for JumpingEnemy means moving right
                    // and moving left. The all-three case adds a third enemy at x 375. If no spawn
                    // flag is set, no branch matches, but the timer still restarts.
                    if (SpawnCyborgs && !SpawnJumpers && !SpawnSkeletrons)
                    {
                        enemyList.Add(new WalkingEnemy(g, new Rectangle(50, 50, 19, 31),false,true));
                        enemyList.Add(new WalkingEnemy(g, new Rectangle(750, 50, 19, 31),true,false));
                    }
                    else if (SpawnSkeletrons && !SpawnJumpers && !SpawnCyborgs)
                    {
                        enemyList.Add(new SkeletronEnemy(g, new Rectangle(50, 50, 19, 34),false,true));
                        enemyList.Add(new SkeletronEnemy(g, new Rectangle(750, 50, 19, 34),true,false));
                    }
                    else if (!SpawnSkeletrons && SpawnJumpers && !SpawnCyborgs)
                    {
                        enemyList.Add(new JumpingEnemy(g, new Rectangle(50, 50, 19, 34),false,true));
                        enemyList.Add(new JumpingEnemy(g, new Rectangle(750, 50, 19, 34),true,false));
                    }
                    else if (SpawnSkeletrons && !SpawnJumpers && SpawnCyborgs) 
                    {
                        enemyList.Add(new WalkingEnemy(g, new Rectangle(50, 50, 19, 34),false,true));
                        enemyList.Add(new SkeletronEnemy(g, new Rectangle(750, 50, 19, 34),true,false));
                    }
                    else if (!SpawnSkeletrons && SpawnJumpers && SpawnCyborgs)
                    {
                        enemyList.Add(new WalkingEnemy(g, new Rectangle(50, 50, 19, 34),false,true));
                        enemyList.Add(new JumpingEnemy(g, new Rectangle(750, 50, 19, 34),true,false));
                    }
                    else if (SpawnSkeletrons && SpawnJumpers && !SpawnCyborgs)
                    {
                        enemyList.Add(new SkeletronEnemy(g, new Rectangle(50, 50, 19, 34),false,true));
                        enemyList.Add(new JumpingEnemy(g, new Rectangle(750, 50, 19, 34),true,false));
                    }
                    else if (SpawnSkeletrons && SpawnJumpers && SpawnCyborgs)
                    {
                        enemyList.Add(new WalkingEnemy(g, new Rectangle(50, 50, 19, 34),false,true));
                        enemyList.Add(new SkeletronEnemy(g, new Rectangle(750, 50, 19, 34),true,false));
                        enemyList.Add(new JumpingEnemy(g, new Rectangle(375, 50, 19, 34),true,false));
                    }
                    // Restarting the timer here means a wave appears at most once per delay, even
                    // if many enemies die at once.
                    RespawnTotalElapsed = 0;
                }
            }
            // The loop runs over a copy, so removing the dead or adding projectiles does not
            // stop the enemies later in the list from being updated.
            try
            {
                foreach (Object.MovingObjects me in enemyList.ToArray())
                {
                    if (me is BaseEnemy)
                    {
                        me.Update(g);

                        // Only BaseEnemy members count as kills, and only when they are not
                        // Ghastly projectiles or power-ups.
                        if (me.state.isDead)
                        {
                            if (!(me is GhastlyProjectile) && !(me is PowerUp))
                            {
                                NumberofEnemys--;
                                EnemiesKilled++;
                            }
                            enemyList.Remove(me);
                        }
                    }
                    else
                    {
                        // Among the other members only the boss is updated. Any others stay as
                        // they are until something else marks them dead.
                        if (me is GhastlyDarklord)
                        {
                            me.Update(g);
                        }
                        if (me.state.isDead)
                        {
                            enemyList.Remove(me);
                        }
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Clearing SpawnedGhastly lets SpawnGhastly add the boss again. EnemiesKilled is left as
        /// is, and GameMan zeroes it alongside each call.
        /// </summary>
        public void Empty()
        {
            try
            {
                SpawnedGhastly = false;
                enemyList = new List<MovingObjects>();
                NumberofEnemys = 0;
                TotalEnemys = 0;
                MaxEnemys = 8;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns true for the first overlapping member that is a living, non-dying enemy other
        /// than o, so an enemy can test its own rectangle without hitting itself. Projectiles and
        /// power-ups never count.
        /// </summary>
        public bool CollisionCheck(Microsoft.Xna.Framework.Rectangle position, bool doBounce,MovingObjects o)
        {
            foreach (Object.MovingObjects me in enemyList)
            {
                if (position.Intersects(me.position))
                {
                    if (me is BaseEnemy && !me.state.isDying && me != o && !(me is GhastlyProjectile) && !(me is PowerUp))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// SpawnedGhastly limits this to one boss per Empty, however often it is called.
        /// </summary>
        public void SpawnGhastly(Game1 g)
        {
            if (!SpawnedGhastly)
            {
                enemyList.Add(new GhastlyDarklord(g));
                SpawnedGhastly = true;
            }
        }
        /// <summary>
        /// Counts touching edges as overlap, unlike Rectangle.Intersects. A 19-wide box at x 0 has
        /// right 19 and meets one starting at x 19. Any member type counts except dying ones and o.
        /// </summary>
        public bool EnemyInsideAnother(Microsoft.Xna.Framework.Rectangle position, bool doBounce,MovingObjects o)
        {
            int a_left, a_width, a_top, a_height, a_right, a_bottom;
            int b_left, b_width, b_top, b_height, b_right, b_bottom;
            foreach (Object.MovingObjects me in enemyList)
            {
                a_left = position.X;
                a_width = position.Width;
                a_top = position.Y;
                a_height = position.Height;
                a_right = a_left + a_width;
                a_bottom = a_top + a_height;
                b_left = me.position.X;
                b_width = me.position.Width;
                b_top = me.position.Y;
                b_height = me.position.Height;
                b_right = b_left + b_width;
                b_bottom = b_top + b_height;
                //do they overlay
                if (a_right >= b_left
                && b_right >= a_left
                && a_bottom >= b_top
                && b_bottom >= a_top)
                {
                    if (!me.state.isDying && me != o)
                    {
                        return true;
                    }
                }

            }
            return false;
        }
    }
}
