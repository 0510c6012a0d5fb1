/*
 * Implements a walking enemy drawn with the same motion trail as the player. Each Update wraps it
 * around the screen edges, counts down any stun, accelerates it in its set direction, applies jump
 * and gravity, and caps its speed. It then either runs Collision or, while dying, moves it by raw
 * speed until it drops past Y 600 and is flagged dead. A bouncing block beneath it knocks it
 * upward. The first such hit only sets m_wasHit, and each later one toggles the stun that lets the
 * player stomp it. Load must set the shared spriteSheet before any instance is constructed.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using WindowsGame3;
using Input;
using Anim;
#endregion

namespace Object
{
    public class SkeletronEnemy : BaseEnemy
    {
        public Animation anim;
        public static Texture2D spriteSheet;
        public int Direction;
        /// <summary>
        /// Becomes true at the first block bounce and stays true, so only that first bounce skips
        /// the stun toggle.
        /// </summary>
        bool m_wasHit = false;
        public static void Load(ContentManager content)
        {
            spriteSheet = content.Load<Texture2D>("skeletron");
        }
        /// <summary>
        /// Counts itself into EnemyManager's live and total counters. MoveLeft and MoveRight set
        /// the patrol direction, and left takes priority in Update if both are true.
        /// </summary>
        public SkeletronEnemy(WindowsGame3.Game1 g, Rectangle position, bool MoveLeft, bool MoveRight)
		{
			this.position = position;
			id = "Enemy";
			objType = Type.IsEnemy;
			EnemyManager.NumberofEnemys++;
			EnemyManager.TotalEnemys++;
            anim = new Animation(new Vector2(0, 0), 0, 1, 0, 23, 34);
            Direction = 0;
            anim.Load(spriteSheet, 3, 15);
			state.isControl = true;
			state.isFalling = true;
			state.isStanding = true;
			state.doMoveLeft = MoveLeft;
			state.doMoveRight = MoveRight;
		}

		/// <summary>
		/// Like the constructor above, this one assumes Load has set spriteSheet.
		/// </summary>
		public SkeletronEnemy(WindowsGame3.Game1 g, Rectangle position)
		{
			// Increments the shared EnemyIdNo and then stores one more than it, so if the counter
			// starts at 0, the first enemy built this way gets idnum 2.
			EnemyIdNo++;
			idnum = EnemyIdNo + 1;
			this.position = position;
			id = "enemy";
			objType = Type.IsEnemy;
			EnemyManager.NumberofEnemys++;
			EnemyManager.TotalEnemys++;
            anim = new Animation(new Vector2(0, 0), 0, 1, 0, 23, 34);
            anim.Load(spriteSheet, 3, 15);
			state.isControl = true;
			state.isFalling = true;
			state.isStanding = true;
			// Always patrols left; Direction keeps its default 0 until the first leftward step
			// sets it to 1.
			state.doMoveLeft = true;
		}

        /// <summary>
        /// Uses the same trail scheme as Player.Render, but the sprite is always tinted gray, and
        /// stunned enemies hold frame 0 while others animate.
        /// </summary>
        public override void Render(Game1 g)
        {
            if (state.isMovingLeft)
            {
                if (blur <= position.Width / 3)
                {
                    blur += 0.4;
                }
            }
            if (state.isMovingRight)
            {
                if (blur >= position.Width / 3 * -1)
                {
                    blur -= 0.4;
                }
            }
            anim.UpdateFrame(g.gametimer);
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X + (int)blur * 2, position.Y), Direction, new Color(Color.White, (byte)40));
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X + (int)blur, position.Y), Direction, new Color(Color.White, (byte)90));
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X, position.Y + 3), Direction, new Color(Color.Black, (byte)100));
            if (state.isStunned)
            {
                anim.Pause();
                anim.Frame = 0;
                anim.DrawFrame(g.spriteBatch, new Vector2(position.X, position.Y), Direction, Color.Gray);
            }
            else
            {
                anim.Play();
                anim.DrawFrame(g.spriteBatch, new Vector2(position.X, position.Y), Direction, Color.Gray);
            }
            if (blur > 0)
            {
                if (!state.isMovingRight && !state.isMovingLeft)
                {
                    blur -= 1;
                }
            }
            if (blur < 0)
            {
                if (!state.isMovingRight && !state.isMovingLeft)
                {
                    blur += 1;
                }
            }
        }

        public override void Update(WindowsGame3.Game1 g)
		{
            // Beyond either screen edge, noClip is set and the enemy is made to fall; noClip is
            // cleared once it is back inside 0..800.
            if (position.X < 0 || position.X > 800)
            {
                state.canJump = false;
                state.isFalling = true;
                state.noClip = true;
            }
            else
            {
                state.noClip = false;
            }
            Controller.Update();
            // At the left edge, an enemy low on the screen (Y above 400) restarts at (750, 0), and
            // otherwise reappears at X 800; so (-2, 450) becomes (750, 0). X 800 is not past the
            // right test, so it does not bounce back.
            if (position.X < 0)
            {
                if (position.Y > 400)
                {
                    position.Y = 0;
                    position.X = 750;
                }
                else
                {
                    position.X = 800;
                }
            }
            // The right edge mirrors this with a 500 threshold: (805, 520) becomes (50, 0), and
            // (805, 300) becomes (0, 300).
            if (position.X > 800)
            {
                if (position.Y > 500)
                {
                    position.X = 50;
                    position.Y = 0;
                }
                else
                {
                    position.X = 0;
                }
            }

            // Dying clears both patrol flags and the stun, so the movement branches below do
            // nothing and the stun timer stops.
            if (state.isDying)
            {
                state.doMoveLeft = false;
                state.doMoveRight = false;
                state.isStunned = false;
            }
            if (state.isStunned)
            {
                StunnedTotalElapsed += g.gametimer;
                if (StunnedTotalElapsed > StunnedTime)
                {
                    // Recovering from a stun restores MaxSpeed.X to 4 and resets the timer.
                    state.isStunned = false;
                    Coloration = Color.White;
                    MaxSpeed.X = 4.0f;
                    StunnedTotalElapsed = 0;
                }
            }
            // When isFrozen is set, all movement, gravity, bouncing and collision are skipped for
            // the frame.
            if (!state.isFrozen)
            {

                state.isMovingRight = false;
                state.isMovingLeft = false;
                if (state.doMoveLeft && !state.isStunned && state.isControl)
                {
                    if (position.X < (-position.Width))
                    {
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                        position.X = 800 - position.Width / 2;
                    }
                    if (position.X > 800 + position.Width)
                    {
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                        position.X = position.Width / 2;
                    }
                    // Leftward acceleration of 0.1 per frame happens only while the next step
                    // stays right of X 0 and speed is above -MaxSpeed.X. The leftward flags are
                    // set only when the position test passes.
                    if (position.X + speed.X > 0)
                    {
                        if (speed.X > -MaxSpeed.X)
                        {
                            Direction = 1;
                            speed.X -= .1f;
                        }
                        state.isMovingRight = false;
                        state.isMovingLeft = true;
                    }
                }
                else if (state.doMoveRight && !state.isDead && !state.isStunned && state.isControl)
                {
                    if (position.X < -position.Width)
                    {
                        position.X = 800 - position.Width / 2;
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                    }
                    if (position.X > 800 + position.Width)
                    {
                        position.X = position.Width / 2;
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                    }
                    // Rightward patrol adds 0.1 per frame, clamped at MaxSpeed.X; from rest with
                    // MaxSpeed.X at 4, full speed takes 40 frames.
                    Direction = 0;
                    speed.X += .1f;
                    if (speed.X > MaxSpeed.X)
                    {
                        speed.X = MaxSpeed.X;
                    }
                    state.isMovingRight = true;
                }
                // doJump works like the player's held jump: while it is set and the enemy is
                // standing, each frame subtracts 1 from speed.Y until JumpTime elapses.
                if (state.doJump && !state.isFalling && state.isStanding)
                {
                    state.canJump = false;
                    state.isJumping = true;
                    speed.Y -= 1;
                    state.isMovingRight = true;
                    TotalElapsed += g.gametimer;
                    if (TotalElapsed > JumpTime)
                    {
                        state.doJump = false;
                        state.isJumping = false;
                        state.isFalling = true;
                        TotalElapsed = 0;
                    }
                }
                else
                {
                    // Any frame without an active jump clears doJump and isStanding and sets
                    // isFalling; the floor test below restores standing once the enemy reaches the
                    // bottom.
                    state.doJump = false;
                    TotalElapsed = 0;
                    state.isJumping = false;
                    state.isFalling = true;
                    state.isStanding = false;
                }
                // By operator precedence this is (isFalling && !isJumping) || isDying, so gravity
                // also applies during death. The floor test skips dying enemies, letting them fall
                // past 600.
                if (state.isFalling && !state.isJumping || state.isDying)
                {
                    if ((speed.Y + OldPosition.Y + OldPosition.Height) > 600)
                    {
                        if (!state.isDying)
                        {
                            speed.Y = 0;
                            state.isFalling = false;
                            state.isStanding = true;
                            state.canJump = true;
                        }
                    }
                    speed.Y += .5f;
                    if (speed.Y > 5)
                    {
                        speed.Y = 5;
                    }
                }
                //Controlling the speed
                if (speed.X > 14 && !Controller.IsCurPress(Buttons.B))
                {
                    // Speed is capped at 14, or at 18 when Controller reports B held.
                    speed.X = 14;
                }
                else if (speed.X > 18)
                {
                    speed.X = 18;
                }

                if (!state.isMovingRight && !state.isMovingLeft)
                {
                    // With no movement flag set, speed decays by 0.05 per frame, half the player's
                    // rate.
                    if (speed.X < 0)
                    {
                        speed.X += .05f;
                    }
                    if (speed.X > 0)
                    {
                        speed.X += -.05f;
                    }
                }
                if (!state.isDying)
                {
                    // Probes one pixel below the enemy's rectangle, using the same test as the
                    // player.
                    Rectangle b = position;
                    b.Y += 1;
                    if (g.GameManager.BrickMan.BlockBouncing(b))
                    {

                        // Every bounce launches the enemy at speed.Y -8. From the second bounce
                        // on, each one also flips isStunned and restarts the timer, so a bounce
                        // while stunned wakes it early.
                        speed.Y = -8;
                        if (m_wasHit)
                        {
                            state.isStunned = !state.isStunned;
                            StunnedTotalElapsed = 0;
                        }
                        else
                        {
                            m_wasHit = true;
                        }
                    }
                    Collision(g);
                }
                else
                {
                    // Dying enemies skip Collision and move by truncated speed, so a speed.X of
                    // 2.7 moves 2 pixels; once Y exceeds 600, isDead is set.
                    position.Y += (int)speed.Y;
                    position.X += (int)speed.X;
                    if (position.Y > 600)
                    {
                        state.isDead = true;
                    }
                }
            }
		}
    }
}
