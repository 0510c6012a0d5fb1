/*
 * BaseEnemy runs a per-frame step for enemies. It wraps them around the 800-pixel-wide screen,
 * times stuns, and accelerates them from the doMoveLeft and doMoveRight flags. It then applies
 * jump timing, gravity, a speed cap and friction, checks whether the block below bounced, and
 * hands the move to MovingObjects.Collision, whose col* hooks it overrides. PowerUp adds a static
 * roll that may place an Invincible or ExtraLife above a given rectangle. Invincible replaces the
 * enemy step with a simple up-and-down bob, and its static sprite must be loaded before it is
 * drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using WindowsGame3;
using Map;
using Input;

namespace Object
{
    public class BaseEnemy : MovingObjects
    {
        public int scoreValue = 100;
        /// <summary>
        /// Polled each Update; holding B raises the rightward speed cap from 14 to 18.
        /// </summary>
        public GamePadMan Controller = new GamePadMan();
        public float StunnedTotalElapsed = 0.0f;
        /// <summary>
        /// Measured in seconds and compared with StunnedTotalElapsed, which grows by g.gametimer
        /// each stunned frame.
        /// </summary>
        public float StunnedTime = 5.0f;
        public Vector2 MaxSpeed = new Vector2(2,0);
        /// <summary>
        /// Static, so a single value is shared by every enemy.
        /// </summary>
        public static int EnemyIdNo;
        public int PlayerTag = -1;
        ~BaseEnemy() { }
        public override void Update(Game1 g)
        {
            // Outside the 0 to 800 range, the enemy cannot jump, is forced to fall, and gets
            // noClip, which turns off enemy-to-enemy bouncing in Collision.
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
            // Leaving on the left below Y 400 restarts the enemy at the top at X 750; otherwise it
            // reappears at X 800. X 800 is not greater than 800, so the right-edge wrap below does
            // not also fire this frame.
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
            // Leaving on the right below Y 500 restarts the enemy at the top at X 50; otherwise it
            // reappears at X 0, which is not less than 0.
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
            // A dying enemy loses its movement intent and stun, so only the falling branch moves
            // it.
            if (state.isDying)
            {
                state.doMoveLeft = false;
                state.doMoveRight = false;
                state.isStunned = false;
            }
            // When the stun ends, the tint is reset to white and MaxSpeed.X becomes 4, up from its
            // starting 2. A recovered enemy therefore moves faster than a fresh one.
            if (state.isStunned)
            {
                StunnedTotalElapsed += g.gametimer;
                if (StunnedTotalElapsed > StunnedTime)
                {
                    state.isStunned = false;
                    this.Coloration = Color.White;
                    this.MaxSpeed.X = 4.0f;
                    StunnedTotalElapsed = 0.0f;
                }
            }
            if (!state.isFrozen)
            {
                // Movement flags are rebuilt each frame; if neither ends up set, friction applies
                // further down.
                state.isMovingRight = false;
                state.isMovingLeft = false;
                if (state.doMoveLeft && !state.isStunned && state.isControl)
                {
                    // An enemy a full width off either edge is placed half a width inside the
                    // opposite edge, and is lifted to the top if it is below Y 500.
                    if (position.X < -position.Width)
                    {
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                        position.X = (800 - (position.Width / 2));
                    }
                    if (position.X > (800 + position.Width))
                    {
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                        position.X = (0 + (position.Width / 2));
                    }
                    // Leftward acceleration is 0.1 per frame, and only while the next step keeps X
                    // above 0. For example, with MaxSpeed.X 2, going from 0 to -2 takes 20 frames.
                    if (position.X + speed.X > 0)
                    {
                        if (speed.X > -MaxSpeed.X)
                        {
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
                        position.X = (800 - (position.Width / 2));
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                    }
                    if (position.X > (800 + position.Width))
                    {
                        position.X = (0 + (position.Width / 2));
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                    }
                    // Rightward speed grows by 0.1 per frame and is clamped to MaxSpeed.X. This
                    // branch also requires the enemy not to be dead.
                    speed.X += .1f;
                    if (speed.X > MaxSpeed.X)
                    {
                        speed.X = MaxSpeed.X;
                    }
                    state.isMovingRight = true;
                }

                // While doJump holds and the enemy is standing and not falling, speed.Y drops by 1
                // each frame for up to JumpTime seconds. Setting isMovingRight also blocks
                // friction during the jump.
                if (state.doJump && !state.isFalling && state.isStanding)
                {
                    state.canJump = false;
                    state.isJumping = true;
                    speed.Y -= (1f);
                    state.isMovingRight = true;
                    TotalElapsed += g.gametimer;
                    if (TotalElapsed > JumpTime)
                    {
                        state.doJump = false;
                        state.isJumping = false;
                        state.isFalling = true;
                        TotalElapsed = 0.0f;
                    }
                }
                else
                {
                    // Any frame without an active jump marks the enemy as falling and not
                    // standing, so gravity runs and a floor or colDown must set it standing again.
                    state.doJump = false;
                    TotalElapsed = 0.0f;
                    state.isJumping = false;
                    state.isFalling = true;
                    state.isStanding = false;
                }
                // Because && binds tighter than ||, this runs when the enemy is (falling and not
                // jumping) or dying.
                if (state.isFalling && !state.isJumping || state.isDying)
                {
                    // On reaching the 600-pixel floor, speed.Y is set to 0, but the next line
                    // still adds 0.5. Fall speed grows by 0.5 per frame up to 5.
                    if (speed.Y + OldPosition.Y + OldPosition.Height > 600 && !state.isDying)
                    {
                        speed.Y = 0;
                        state.isFalling = false;
                        state.isStanding = true;
                        state.canJump = true;
                    }
                    speed.Y += 0.5f;
                    if (speed.Y > 5)
                        speed.Y = 5;
                }
                // Only rightward speed is capped here: at 14 normally, or 18 while B is held.
                if (speed.X > 14 && !Controller.IsCurPress(Buttons.B))
                {
                    speed.X = 14;
                }
                else if (speed.X > 18)
                {
                    speed.X = 18;
                }
                // With no movement this frame, speed.X is nudged 0.05 toward zero rather than
                // snapped to it.
                if (!state.isMovingRight && !state.isMovingLeft)
                {
                    if (speed.X < 0)
                    {
                        speed.X += 0.05f;
                    }
                    if (speed.X > 0)
                    {
                        speed.X -= 0.05f;
                    }
                }
                if (!state.isDying)
                {
                    // Probes one pixel below the enemy. If BlockBouncing reports a hit, the enemy
                    // is thrown up at -8 and its stun flips, so a second hit frees a stunned
                    // enemy. The stun timer restarts either way.
                    Rectangle BounceVector = position;
                    BounceVector.Y += (int)1;
                    if (g.GameManager.BrickMan.BlockBouncing(BounceVector))
                    {
                        speed.Y = -8.0f;
                        state.isStunned = (!state.isStunned);
                        StunnedTotalElapsed = 0f;
                    }

                    // Living enemies change position only through Collision, which applies speed
                    // axis by axis.
                    Collision(g);
                }
                else
                {
                    // Dying enemies move straight by their truncated speed, ignoring blocks, and
                    // are marked dead once below Y 600.
                    position.Y += (int)speed.Y;
                    position.X += (int)speed.X;
                    if (position.Y > 600)
                    {
                        state.isDead = true;
                    }
                }
            }
        }


        public override void colDown(Game1 g)
        {
            state.isFalling = false;
            state.canJump = true;
            state.isStanding = true;
            speed.Y = 0;
        }
        public override void colUp(Game1 g)
        {
            speed.Y = 0;
            state.isFalling = true;
            state.isJumping = false;
        }
        public override void colLeft(Game1 g)
        {
            // Hitting something on the left makes horizontal speed positive, reversing leftward
            // motion. A right-side hit just stops it.
            speed.X = Math.Abs(speed.X);
        }
        public override void colRight(Game1 g)
        {
            speed.X = 0;
        }
    }
    //********************************************************************************
    //PowerUp class
    //********************************************************************************
    public class PowerUp : BaseEnemy
    {
        //dafault sizes for the powerups
        public const int defaultWidth = 19;
        public const int defaultHeight = 17;
        public const int defaultBuffer = 15;

        private int value = 100;
        /// <summary>
        /// The spawn rectangle is 19x17, placed 32 pixels (height 17 plus buffer 15) above the
        /// given rectangle. Random.Next excludes its upper bound, so random is 1 to 199 and random2
        /// is 1 to 9. This gives an Invincible for about 75/199 × 7/9 ≈ 29% of calls, an ExtraLife
        /// for about 75/199 × 2/9 ≈ 8%, and nothing otherwise.
        /// </summary>
        public static void SpawnRandom(Game1 g, Rectangle position)
        {
            Rectangle newpos = new Rectangle(position.X, position.Y - defaultHeight - defaultBuffer, defaultWidth, defaultHeight);
            int random = Darklord.Util.GetRandomNumber(1, 200);
            int random2 = Darklord.Util.GetRandomNumber(1, 10);
            if (random >= 125)
            {
                if (random2 > 2)
                    Invincible.Spawn(g, newpos);
                else ExtraLife.Spawn(g, newpos);
            }
        }
    }
    //********************************************************************************
    //INVINCIBLE POWER UP
    //********************************************************************************
    public class Invincible : PowerUp
    {
        public static Texture2D sprite;
        public static Rectangle defaultSize;
        /// <summary>
        /// This int field hides the inherited Vector2 speed and is the per-frame bob step in
        /// pixels.
        /// </summary>
        private int speed = 1;
        private float m_timerWave = .175f;
        private float m_timerWaveElapsed = 0.0f;

        /// <summary>
        /// Fills the shared sprite used by every Invincible; Game1.LoadContent calls this.
        /// </summary>
        public static void Load(ContentManager content)
        {
            sprite = content.Load<Texture2D>("invincible");
        }
        public static void Spawn(Game1 g, Rectangle position)
        {
            // Power-ups are added to the enemy list, so they are updated and drawn alongside
            // enemies.
            g.GameManager.enemyManager.enemyList.Add(new Invincible(position));
        }
        public Invincible(Rectangle position)
        {
            this.position.X = position.X;
            this.position.Y = position.Y;
            this.position.Width = position.Width;
            this.position.Height = position.Height;
        }
        public override void Render(Game1 g)
        {
            g.spriteBatch.Draw(sprite, position, Color.White);
        }
        /// <summary>
        /// Replaces the enemy step entirely, with no gravity, wrap or collision. The power-up moves
        /// 1 pixel per frame and reverses every 0.175 seconds, which is roughly 11 frames each way
        /// at 60 frames per second.
        /// </summary>
        public override void Update(Game1 g)
        {
            position.Y += speed;
            m_timerWaveElapsed += g.gametimer;
            if (m_timerWaveElapsed >= m_timerWave)
            {
                speed *= -1;
                m_timerWaveElapsed = 0.0f;
            }
        }

    }
}
