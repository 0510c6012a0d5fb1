/*
 * Represents one brick whose Update plays two effects: a bounce that shifts where it is drawn and
 * a shrink that ends with it flagged destroyed. The bounce lives in JumpAmount, which Render adds
 * to Y without changing position, so hit tests keep using the resting rectangle. Each constructed
 * brick adds one to BrickGenerator.NumOfBricks.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Object
{
    //Single Block, Used and manipulated by the BrickManager
    //State struct used to control booleans
    public class Brick : iObjects
    {
        /// <summary>
        /// Edge strips one pixel thick, built once in the constructor from the starting rectangle;
        /// the top and bottom strips are inset one pixel at each end, and none of them follow later
        /// shrinking.
        /// </summary>
        public Rectangle CollisionTop;
        public Rectangle CollisionBottom;
        public Rectangle CollisionLeft;
        public Rectangle CollisionRight;
        public State state;
        public int Health = 2;
        public float TotalElapsed = 0f;
        public float JumpTime = 0.25f;
        public float JumpAmount = 0f;
        public float JumpTo = -16f;
        public bool BounceUp = false;
        
           

        public Brick(WindowsGame3.Game1 g, Rectangle position,Color Coloration)
        {

            this.position = position;
            id = "Brick";
            CollisionTop = new Rectangle(position.X + 1, position.Y, position.Width - 2, 1);
            CollisionBottom = new Rectangle(position.X + 1, position.Y + position.Height, position.Width - 2, 1);
            CollisionLeft = new Rectangle(position.X, position.Y, 1, position.Height);
            CollisionRight = new Rectangle(position.X + position.Width, position.Y, 1, position.Height);
            myTexture = g.Content.Load<Texture2D>("brick");
            this.Coloration = Coloration;
            ++BrickGenerator.NumOfBricks;
            // With isBouncing true and JumpAmount 0, the first Update takes the falling branch,
            // finds JumpAmount not below 0 and ends the bounce, leaving BounceUp set for the next
            // one.
            state.isBouncing = true;
            BounceUp = false;
        }
       
        public override void Render(WindowsGame3.Game1 g)
        {
            g.spriteBatch.Draw(myTexture, new Rectangle(position.X, position.Y + (int)JumpAmount, position.Width, position.Height), Coloration);
        }
        public override void Update(WindowsGame3.Game1 g)
        {
            //Process of a brick moving up and down when it gets hit.
            if (state.isBouncing)
            {
                // Rising by 2 per Update from 0 to JumpTo -16 takes 8 Updates and falling back
                // takes 8 more, after which the bounce ends with JumpAmount exactly 0.
                if (BounceUp)
                {
                    if (JumpAmount > JumpTo)
                    {
                        JumpAmount -= 2;
                    }
                    else
                    {
                        BounceUp = false;
                    }
                }
                else
                {
                    if (JumpAmount < 0)
                    {
                        JumpAmount += 2;
                    }
                    else
                    {
                        BounceUp = true;
                        state.isBouncing = false;
                        JumpAmount = 0;
                    }
                }
            }
            if (state.isDestroying)
            {
                position.Width -= 2;
                position.Height -= 1;
                // Both sides reach zero together only when the width is twice the height, e.g. 32
                // by 16 reaches 0 by 0 after 16 Updates.
                if (position.Width == 0 && position.Height == 0)
                {
                    state.isDestroyed = true;
                    state.isDestroying = false;
                }
            }
        }
        public struct State
        {
            public bool isBouncing;
            public bool isDestroyed;
            public bool isDestroying;
            public bool isStanding;
        }
    }
}
