/*
 * Controls a ground enemy that walks, falls under gravity, wraps around the 800-pixel-wide screen
 * and is stunned by a bouncing brick beneath it. Update handles wrap-around first, then the stun
 * timer, horizontal acceleration, jump and gravity, speed caps and friction, and finally either
 * the Collision call or free fall while dying. Render draws trail copies and a shadow behind the
 * sprite, using a blur offset that grows while moving and decays while idle. Both constructors
 * count the enemy in EnemyManager.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Object
{
    public class WalkingEnemy : BaseEnemy
    {
        public Anim.Animation anim;
        public int Direction = 0;
        /// <summary>
        /// Sets the walking direction from the flags and loads the "glob" texture, while drawing
        /// uses the animation loaded from "enemy_sprite".
        /// </summary>
        public WalkingEnemy(WindowsGame3.Game1 g, Rectangle position, bool MoveLeft,bool MoveRight)
        {
            this.position = position;
            id = "Enemy";
            objType = Type.IsEnemy;
            myTexture = g.Content.Load<Texture2D>("glob");
            ++EnemyManager.NumberofEnemys;
            ++EnemyManager.TotalEnemys;
            anim = new Anim.Animation(new Vector2(0, 0), 0f, 1, 0, 19, 31);
            Direction = 0;
            anim.Load(g.Content, "enemy_sprite",3,15);
            state.isControl = true;
            state.isFalling = true;
            state.isStanding = true;
            state.doMoveLeft = MoveLeft;
            state.doMoveRight = MoveRight;

        }
        /// <summary>
        /// Bumps the shared BaseEnemy.EnemyIdNo before reading it, so idnum is one more than its
        /// new value, e.g. counter 0 gives idnum 2. Walks left by default.
        /// </summary>
        public WalkingEnemy(WindowsGame3.Game1 g, Rectangle position)
        {
            BaseEnemy.EnemyIdNo++;
            idnum = BaseEnemy.EnemyIdNo + 1;
            this.position = position;
            id = "enemy";
            objType = Type.IsEnemy;
            myTexture = g.Content.Load<Texture2D>("enemy_sprite");
            ++EnemyManager.NumberofEnemys;
            ++EnemyManager.TotalEnemys;
            anim = new Anim.Animation(new Vector2(0, 0), 0f, 1, 0, 19, 31);
            anim.Load(g.Content, "enemy_sprite",3,15);
            state.isControl = true;
            state.isFalling = true;
            state.isStanding = true;
            state.doMoveLeft = true;
        }
        public override void Render(WindowsGame3.Game1 g)
        {
            // blur gains 0.4 per frame in the direction of travel until it passes a third of the
            // width, 6 for a width of 19.
            if (state.isMovingLeft && blur <= position.Width / 3) { blur = blur + 0.4; }
            if (state.isMovingRight && blur >= (position.Width / 3) * -1) { blur = blur - 0.4; }
            anim.UpdateFrame(g.gametimer);
            // The two faint copies trail at one and two times the blur offset and the dark copy 3
            // pixels lower acts as a shadow, all drawn before the main sprite.
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X + (int)blur * 2, position.Y), Direction, new Color(Color.White, 40));
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X + (int)blur, position.Y), Direction, new Color(Color.White, 90));
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X, position.Y + 3), Direction, new Color(Color.Black, 100));
            // A stunned enemy is held on frame 0; otherwise playback resumes.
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
            
            // Once walking stops, blur returns toward 0 by 1 per frame.
            if (blur > 0 && !state.isMovingRight && !state.isMovingLeft) { blur--; }
            if (blur < 0 && !state.isMovingRight && !state.isMovingLeft) { blur++; }
            
        }

        public override void Update(WindowsGame3.Game1 g)
        {
            // Outside the screen the enemy cannot jump, is marked falling and has noClip set until
            // it is back inside.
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

            // Leaving on the left with Y above 400 drops it in at the top right, otherwise it
            // reappears at the right edge; leaving on the right with Y above 500 drops it at the
            // top left, otherwise at the left edge.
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

            // A dying enemy stops walking and is no longer stunned.
            if (state.isDying) { state.doMoveLeft = false; state.doMoveRight = false; state.isStunned = false; }
            if (state.isStunned)
            {
                StunnedTotalElapsed = StunnedTotalElapsed + g.gametimer;
                // When the stun runs out, the color and MaxSpeed.X are set back to white and 4.
                if (StunnedTotalElapsed > StunnedTime)
                {
                    state.isStunned = false;
                    Coloration = Color.White;
                    MaxSpeed.X = 4f;
                    StunnedTotalElapsed = 0f;
                }
            }
            if (!state.isFrozen)
            {
                // Cleared every frame so the walking branches decide anew; friction further down
                // acts only when neither is set.
                state.isMovingRight = false;
                state.isMovingLeft = false;
                if (state.doMoveLeft && !state.isStunned && state.isControl )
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
                        position.X = 0 + position.Width / 2;
                    }
                    // Left movement applies only while the next step stays right of 0. The limit
                    // is checked before subtracting, so speed can pass -MaxSpeed.X by up to 0.1,
                    // e.g. -3.95 becomes -4.05 with MaxSpeed 4.
                    if (position.X + speed.X > 0)
                    {
                        if (speed.X > -MaxSpeed.X)
                        {
                            Direction = 1;
                            speed.X -= 0.1f;
                        }
                        state.isMovingRight = false;
                        state.isMovingLeft = true;
                    }
                }
                else if (state.doMoveRight && !state.isDead && !state.isStunned && state.isControl)
                {
                    
                    if (position.X< (-position.Width))
                    {
                        position.X = 800 - position.Width / 2;
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                    }
                    if (position.X > 800 + position.Width)
                    {
                        position.X = 0 + position.Width / 2;
                        if (position.Y > 500)
                        {
                            position.Y = 0;
                        }
                    }
                    Direction = 0;
                    // Right acceleration is clamped to MaxSpeed.X after each 0.1 step.
                    speed.X += 0.1f;
                    if (speed.X > MaxSpeed.X)
                    {
                        speed.X = MaxSpeed.X;
                    }
                    state.isMovingRight = true;
                }
                // A jump adds 1 of upward speed per frame until TotalElapsed passes JumpTime;
                // isMovingRight is set so friction does not act mid-jump. Any frame that fails the
                // condition drops the jump and marks the enemy falling and not standing.
                if (state.doJump && !state.isFalling && state.isStanding)
                {
                    state.canJump = false;
                    state.isJumping = true;
                    speed.Y -= 1f;
                    state.isMovingRight = true;
                    TotalElapsed = TotalElapsed + g.gametimer;
                    if (TotalElapsed > JumpTime)
                    {
                        state.doJump = false;
                        state.isJumping = false;
                        state.isFalling = true;
                        TotalElapsed = 0f;
                    }
                }
                else
                {
                    state.doJump = false;
                    TotalElapsed = 0f;
                    state.isJumping = false;
                    state.isFalling = true;
                    state.isStanding = false;
                }
                // Landing is tested against the bottom at 600 using the previous rectangle plus
                // vertical speed; gravity of 0.5 is still added after landing, and fall speed is
                // capped at 5.
                if (state.isFalling && !state.isJumping || state.isDying)
                {
                    if (speed.Y + OldPosition.Y + OldPosition.Height > 600 && !state.isDying)
                    {
                        speed.Y = 0f;
                        state.isFalling = false;
                        state.isStanding = true;
                        state.canJump = true;
                    }
                    speed.Y += 0.5f;
                    if (speed.Y > 5)
                    {
                        speed.Y = 5f;
                    }

                }
                // Horizontal speed is capped at 14, or at 18 while the B button is held.
                if (speed.X > 14f && !Controller.IsCurPress(Buttons.B))
                {
                    speed.X = 14f;
                }
                else if (speed.X > 18f) { speed.X = 18f; }
                if (!state.isMovingRight && !state.isMovingLeft)
                {
                    // Friction of 0.05 per frame pulls speed toward zero when not walking.
                    if (speed.X < 0) { speed.X += 0.05f; }
                    if (speed.X > 0) { speed.X -= 0.05f; }
                }
                if (!state.isDying)
                {                    
                    // A probe one pixel lower asks the brick manager whether the block beneath is
                    // bouncing; if so the enemy is knocked up at -8 and its stun flag toggles, so
                    // a second bump while stunned frees it.
                    Rectangle Temporary = position;
                    ++Temporary.Y;
                    if (g.GameManager.BrickMan.BlockBouncing(Temporary))
                    {
                        speed.Y = -8f;
                        state.isStunned = !state.isStunned;
                    }
                    Collision(g);
                }
                else
                {
                    // While dying, collision is skipped and the enemy moves straight by its speed
                    // until it drops below 600, where it is marked dead.
                    position.Y += (int)speed.Y;
                    position.X += (int)speed.X;
                    if (position.Y > 600) { state.isDead = true; }
                }
            }
        }
    }
}
