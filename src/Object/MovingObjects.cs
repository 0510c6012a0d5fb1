/*
 * MovingObjects adds velocity, a set of state flags and an axis-by-axis Collision step to the base
 * object. For each axis where speed is beyond ±1, Collision builds a trial rectangle in
 * OldPosition. It asks the brick manager and then the enemy manager whether that rectangle hits
 * anything, calls the matching col* hook, and commits the trial position only if nothing blocked
 * it. Subclasses override the empty hooks to decide how they react.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;
namespace Object
{
    public class MovingObjects : iObjects
    {
        /// <summary>
        /// objType defaults to IsEnemy, and only IsEnemy objects bounce off other enemies in
        /// Collision.
        /// </summary>
        public enum Type{
            IsEnemy = 0, IsPlayer = 1, IsPowerUp = 2
        }

        public int scoreValue = 100;
        public Vector2 speed = new Vector2(0.0f, 0.0f);
        public State state;        
        /// <summary>
        /// Seconds accumulated toward JumpTime while a jump is held.
        /// </summary>
        public float TotalElapsed = 0.0f;
        public float JumpTime = 0.19f;
        public int SpeedMin = 4, SpeedMax = 6;
        /// <summary>
        /// After Collision this holds the last trial rectangle, not the previous position.
        /// BaseEnemy's floor check reads it.
        /// </summary>
        public Rectangle OldPosition = new Rectangle(0,0,0,0);
        /// <summary>
        /// Latches after a leftward enemy bounce, so the reversal happens once until a frame in
        /// which the leftward check finds no enemy.
        /// </summary>
        private bool wasCollided = false;
        public int idnum = 0;
        public Type objType = Type.IsEnemy;

        public virtual void colLeft(Game1 g) { }
        public virtual void colRight(Game1 g) { }
        public virtual void colUp(Game1 g) { }
        public virtual void colDown(Game1 g) { }
        public virtual void colEnemy(Game1 g, string dir) { }
        public void Collision(Game1 g)
        {
            // Speeds from -1 to 1 leave that axis unmoved, and (int) truncates the step. For
            // example, speed.X -1.8 moves 1 pixel left, while -0.9 does not move at all.
            if (speed.X < -1)
            {
                bool doUpdate = true;
                OldPosition = position;
                OldPosition.X += (int)speed.X;
                if (g.GameManager.BrickMan.CollisionCheck(g, OldPosition, false))
                {
                    colLeft(g);
                    doUpdate = false;
                }
                // Enemy bounce requires an IsEnemy object that is not noClip and can jump. It
                // reverses speed and switches the move flags to rightward.
                if (g.GameManager.enemyManager.CollisionCheck(OldPosition, false, this) && objType == Type.IsEnemy && !state.noClip && state.canJump)
                { // bounce off other enemies.
                    if(!wasCollided)
                    {
                        speed.X = speed.X * -1;
                        state.doMoveRight = true;
                        state.doMoveLeft = false;
                        doUpdate = false;
                        colLeft(g);
                        wasCollided = true;
                    }
                }
                else
                {
                    wasCollided = false;
                }
                // The trial X is committed only when neither a brick nor an enemy bounce blocked
                // it.
                if (doUpdate)
                {
                    position.X = OldPosition.X;
                }
            }
            if (speed.X > 1)
            {
                bool doUpdate = true;
                OldPosition = position;
                OldPosition.X += (int)speed.X;
                if (g.GameManager.BrickMan.CollisionCheck(g, OldPosition, false))
                {
                    colRight(g);
                    doUpdate = false;
                }
                // Unlike the left pass, the right pass has no wasCollided latch, so it reverses on
                // every frame that finds an enemy overlap.
                if (g.GameManager.enemyManager.CollisionCheck(OldPosition, false, this) && objType == Type.IsEnemy && !state.noClip && state.canJump)
                {
                    speed.X = speed.X * -1;
                    state.doMoveRight = false;
                    state.doMoveLeft = true;
                    doUpdate = false;
                    colRight(g);
                }
                if (doUpdate)
                {
                    position.X = OldPosition.X;
                }
            }
            if (speed.Y < -1)
            {
                bool doUpdate = true;
                OldPosition = position;
                OldPosition.Y += (int)speed.Y;
                // Objects whose id is not "enemy" pass true as the third argument when checking
                // bricks above them; objects with id "enemy" pass false.
                if (id != "enemy")
                {
                    if (g.GameManager.BrickMan.CollisionCheck(g, OldPosition, true))
                    {                        
                        colUp(g);
                        doUpdate = false;
                    }
                }
                else
                {
                    if (g.GameManager.BrickMan.CollisionCheck(g, OldPosition, false))
                    {
                        colUp(g);
                        doUpdate = false;
                    }
                }
                if (g.GameManager.enemyManager.CollisionCheck(OldPosition, false, this) && objType == Type.IsEnemy && !state.noClip)
                {
                }
                if (doUpdate)
                {
                    position.Y = OldPosition.Y;
                }
            }
            if (speed.Y > 1)
            {
                bool doUpdate = true;
                OldPosition = position;
                OldPosition.Y += (int)speed.Y;
                // A brick below calls colDown, which for BaseEnemy lands it and zeroes vertical
                // speed.
                if (g.GameManager.BrickMan.CollisionCheck(g, OldPosition, false))
                {
                    colDown(g);
                    doUpdate = false;
                }
                if (g.GameManager.enemyManager.CollisionCheck(OldPosition, false, this) && objType == Type.IsEnemy && !state.noClip)
                {
                }
                if (doUpdate)
                {
                    position.Y = OldPosition.Y;
                }
            }
        }
        /// <summary>
        /// A value type held directly in the state field, with every flag false by default.
        /// BaseEnemy only moves sideways when isControl has been set.
        /// </summary>
        public struct State
        {
            public bool isFrozen, isDying, isShooting, isControl, isMovingRight, isMovingLeft, isJumping, isFalling, isStanding, canJump, doMoveLeft, doMoveRight, doJump, isDead, isStunned, isInvulnerable,noClip;
        }
    }
    
}
