/*
 * An enemy that hops. Update counts time and, once a second has passed while not stunned, asks the
 * base class to jump in the direction it is moving; base.Update then applies the movement. Both
 * constructors raise the static enemy counters that EnemyManager lowers when it removes a dead
 * enemy. Render draws a fading trail whose offset grows with movement and shrinks when the enemy
 * stops.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame3;

namespace Object
{
    public class JumpingEnemy : BaseEnemy
    {
        public float TimeBetTotalElapsed;
        public float TimeBetweenJumps=1;
        public static Texture2D myTexture;
        public static void Load(ContentManager content)
        {
            myTexture = content.Load<Texture2D>("squidMonster");
        }
        /// <summary>
        /// Constructor used by EnemyManager's waves. Direction comes from the arguments, and the
        /// enemy id counter is left unchanged.
        /// </summary>
        public JumpingEnemy(Game1 g, Microsoft.Xna.Framework.Rectangle position,bool MoveLeft,bool MoveRight)
        {
            this.position = position;
            this.id = "enemy";
            objType = MovingObjects.Type.IsEnemy;
            JumpTime = .1f;
            EnemyManager.NumberofEnemys++;
            EnemyManager.TotalEnemys++;
            state.isControl = true;
            state.isFalling = true;
            state.isStanding = true;
            state.doMoveLeft = MoveLeft;
            state.doMoveRight = MoveRight;
        }
        /// <summary>
        /// Moves left by default and takes the next id; for example, EnemyIdNo 4 becomes 5 and
        /// idnum becomes 6.
        /// </summary>
        public JumpingEnemy(Game1 g, Microsoft.Xna.Framework.Rectangle position)
        {
            objType = MovingObjects.Type.IsEnemy;
            BaseEnemy.EnemyIdNo++;
            idnum = (BaseEnemy.EnemyIdNo) + 1;
            this.position = position;
            this.id = "enemy";
            objType = MovingObjects.Type.IsEnemy;
            EnemyManager.NumberofEnemys++;
            EnemyManager.TotalEnemys++;
            state.isControl = true;
            state.isFalling = true;
            state.isStanding = true;
            state.doMoveLeft = true;
        }
        public override void Update(Game1 g)
        {
            // Control is held only while a jump is in progress or when one of the checks below
            // sets it again.
            if (!state.isJumping)
            {
                state.isControl = false;
            }
            // Left of the screen and not below y 600, the enemy is given control and a speed of
            // -2.
            if (position.X < 0 && position.Y <= 600)
            {
                
                state.isControl = true;
                speed.X = -2;
            }
            TimeBetTotalElapsed += g.gametimer;
            // doJump keeps being set each frame until the base class reports isJumping, which
            // clears the timer.
            if (TimeBetTotalElapsed > TimeBetweenJumps && !state.isStunned)
            {

                state.doJump = true;
                state.isControl = true;
                // The jump keeps the direction: -MaxSpeed.X to the left, MaxSpeed.X to the right.
                if (state.isMovingLeft)
                {
                    speed.X = -MaxSpeed.X;
                }
                if (state.isMovingRight)
                {
                    speed.X = MaxSpeed.X;
                }
                
            }
            // The timer restarts while airborne or stunned, so the next second is counted from
            // landing or recovery.
            if (state.isJumping||state.isStunned)
            {
                TimeBetTotalElapsed = 0f;
            }
            base.Update(g);
        }

        public override void Render(Game1 g)
        {
            // blur is bounded near a quarter of the width; for example, 19 / 4 is 4. Moving left,
            // blur climbs by 0.4 up to 4.4 and the ghost copies are drawn to the right; moving
            // right mirrors this.
            if (state.isMovingLeft && blur <= position.Width / 4)
            {
                blur += .4;
            }
            if (state.isMovingRight && blur >= position.Width / 4 * -1)
            {
                blur -= .4;
            }
            // Draws two translucent copies at twice and once the offset, a dark shadow 12 pixels
            // lower, then the body, tinted yellow while stunned.
            g.spriteBatch.Draw(myTexture, new Rectangle(position.X + (int)blur * 2, position.Y, position.Width, position.Height), new Color(Color.White, 40));
            g.spriteBatch.Draw(myTexture, new Rectangle(position.X + (int)blur, position.Y, position.Width, position.Height), new Color(Color.White, 90));
            g.spriteBatch.Draw(myTexture, new Rectangle(position.X, position.Y + 12, position.Width, position.Height), new Color(Color.Black, 100));
            if (state.isStunned)
            {
                g.spriteBatch.Draw(myTexture, position, Color.Yellow);
            }
            else
            {
                g.spriteBatch.Draw(myTexture, position, Color.White);
            }
            // While idle, blur steps toward zero by 1 per draw; a leftover such as 0.4 truncates
            // to an offset of 0.
            if (blur > 0 && !state.isMovingRight && !state.isMovingLeft)
            {
                blur--;
            }
            if (blur < 0 && !state.isMovingRight && !state.isMovingLeft)
            {
                blur++;
            }
        }
    }
}
