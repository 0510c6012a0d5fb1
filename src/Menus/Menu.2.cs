/*
 * Implements a vertically scrolling menu window that opens and closes with an animation, draws its
 * items into an offscreen texture and lets the keyboard move a cursor between items. RenderContent
 * paints the background and item labels into a render target that becomes Content, which Render
 * then draws at Position. Update must be called each frame: it advances the opening or closing
 * animation, then, once the menu is fully open, slides the cursor toward the selected item and
 * handles navigation keys. Update returns the selected item's Id when Z is pressed, and the string
 * "null" otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;

namespace Menus
{
    public class Menu
    {
        /// <summary>
        /// Source rectangle read from Content when drawing, and the target height for the opening
        /// animation.
        /// </summary>
        public Rectangle windowDimensions;
        /// <summary>
        /// Height grows from 0 while opening and shrinks back to 0 while closing; Render does not
        /// read it.
        /// </summary>
        public Rectangle currentWindowDimensions;
        /// <summary>
        /// Size of the offscreen render target and of the background area painted into it.
        /// </summary>
        public Rectangle contentSizeDimensions = new Rectangle(0, 0, 0, 0);
        public Vector2 CurPosition = new Vector2(0, 0);
        public Vector2 Position;
        /// <summary>
        /// Cursor position relative to Position; it eases toward cursorDestinationPos instead of
        /// jumping.
        /// </summary>
        public Vector2 cursorPos = new Vector2(0, 0);
        public Vector2 cursorDestinationPos = new Vector2(0, 0);
        public int curSpeed, cursorSelected;
        private Input.KeyboardMan Kman = new Input.KeyboardMan();
        public List<IMenuItem> itemList = new List<IMenuItem>();
        public Texture2D Cursor;
        private RenderTarget2D menuContentRenderTarget;
        private SpriteBatch menuSpriteBatch;
        public Texture2D bgtexture, Content;
        public State menuState = new State();

        public Menu(Game1 g, Rectangle winDimensions, Rectangle contDimensions, Vector2 Pos)
        {
            Position = Pos;
            menuSpriteBatch = new SpriteBatch(g.GraphicsDevice);
            windowDimensions = winDimensions;
            CurPosition.X = Pos.X;
            // The animation starts half a window height below Position and moves up to it while
            // opening.
            CurPosition.Y = Pos.Y + (windowDimensions.Height / 2);
            currentWindowDimensions.Width = windowDimensions.Width;
            currentWindowDimensions.Height = 0;
            contentSizeDimensions = contDimensions;
            bgtexture = g.Content.Load<Texture2D>("menu_texture");
            Cursor = g.Content.Load<Texture2D>("menu_cursor");
            menuState.isOpening = true;
            menuState.isEnabled = true;
            menuState.isClosing = false;
            // No depth buffer is needed because the content is flat 2D sprites and text.
            menuContentRenderTarget = new RenderTarget2D(g.GraphicsDevice,contDimensions.Width,contDimensions.Height,false,SurfaceFormat.Color,DepthFormat.None);
        }
        public void RenderContent(Game1 g)
        {
            g.GraphicsDevice.SetRenderTarget(menuContentRenderTarget);
            // Clearing to white with zero alpha leaves any area outside the background
            // transparent.
            g.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, new Color(Color.White, 0), 1.0f, 0);
            menuSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearWrap, null, null);
            // With the wrap sampler, a source rectangle larger than bgtexture repeats the texture
            // across the full content size.
            menuSpriteBatch.Draw(bgtexture, new Vector2(0, 0), new Rectangle(0, 0, contentSizeDimensions.Width,contentSizeDimensions.Height), new Color(Color.White, 255), 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            foreach (IMenuItem item in itemList)
            {

                switch (item.Type)
                {
                    // Variable items show their number after the label, for example "Volume:3".
                    case "Variable":
                        menuSpriteBatch.DrawString(g.Font, item.Text + ":" + item.intValue, new Vector2(item.x, item.y), Color.White);
                        break;
                    default:
                        menuSpriteBatch.DrawString(g.Font, item.Text, new Vector2(item.x, item.y), Color.White);
                        break;
                }
            }
            menuSpriteBatch.End();
            // Switches drawing back to the back buffer so later draws reach the screen.
            g.GraphicsDevice.SetRenderTarget(null);
            // Content is the render target itself, so each later call to RenderContent refreshes
            // what Render shows.
            this.Content = menuContentRenderTarget;
        }
        /// <summary>
        /// Only the flags are reset, so currentWindowDimensions and CurPosition keep their current
        /// values.
        /// </summary>
        public void Reset(Game1 g)
        {
            menuState.isOpening = true;
            menuState.isEnabled = true;
            menuState.isClosed = false;
            menuState.isClosing = false;
        }
        public string Update(Game1 g)
        {
            if (menuState.isOpening == true)
            {
                if (CurPosition.Y > Position.Y)
                {
                    CurPosition.Y -= 5;
                }
                // With a window height of 12 the height goes 0, 5, 10, 15, and the next check
                // clamps it to 12 and ends the opening after three calls.
                if (currentWindowDimensions.Height <= this.windowDimensions.Height)
                {
                    currentWindowDimensions.Height += 5;
                }

                if (currentWindowDimensions.Height >= this.windowDimensions.Height)
                {
                    currentWindowDimensions.Width = windowDimensions.Width;
                    currentWindowDimensions.Height = windowDimensions.Height;
                    menuState.isOpening = false;
                }
            }

            if (menuState.isClosing == true)
            {
                // Closing shrinks by 2 per call, so it is slower than opening, which grows by 5.
                currentWindowDimensions.Height -= 2;
                if (currentWindowDimensions.Height <= 0)
                {
                    currentWindowDimensions.Width = windowDimensions.Width;
                    currentWindowDimensions.Height = 0;
                    menuState.isClosed = true;
                    menuState.isClosing = false;
                }
            }
            if (menuState.isEnabled == true && menuState.isClosing == false && menuState.isOpening == false)
            {
                Kman.Update();
                // itemList must not be empty here, and cursorSelected must be a valid index into
                // it.
                cursorDestinationPos = new Vector2(itemList[cursorSelected].x, itemList[cursorSelected].y);
                if (cursorDestinationPos != cursorPos)
                {
                    this.menuState.isCursorInMotion = true;
                    // X snaps straight to the target, while Y eases toward it by at most 4 per
                    // call: from 0 to 10 it goes 4, 8, 10.
                    if (cursorDestinationPos.X < cursorPos.X)
                      cursorPos.X = cursorDestinationPos.X;
                    if (cursorDestinationPos.X > cursorPos.X)
                      cursorPos.X = cursorDestinationPos.X;
                    if (cursorDestinationPos.Y < cursorPos.Y)
                      cursorPos.Y -= Math.Min(4, cursorPos.Y - cursorDestinationPos.Y);
                    if (cursorDestinationPos.Y > cursorPos.Y)
                      cursorPos.Y += Math.Min(4, cursorDestinationPos.Y - cursorPos.Y);
                    this.menuState.isCursorInMotion = true;
                }
                else
                {
                    this.menuState.isCursorInMotion = false;
                }

                // Input is ignored while the cursor is still sliding, so a selection cannot change
                // until the cursor has arrived.
                if (this.menuState.isCursorInMotion == false)
                {
                    //navigation
                    if (Kman.IsCurPress(Microsoft.Xna.Framework.Input.Keys.Up))
                    {
                        // Up from the first item wraps to the last item.
                        if (cursorSelected != 0)
                        {
                            this.cursorSelected--;
                        }
                        else
                        {
                            this.cursorSelected = itemList.Count() - 1;
                        }
                    }
                    if (Kman.IsCurPress(Microsoft.Xna.Framework.Input.Keys.Down))
                    {
                        // Down from the last item wraps to the first item.
                        if (cursorSelected != itemList.Count() - 1)
                        {
                            this.cursorSelected++;
                        }
                        else
                        {
                            this.cursorSelected = 0;
                        }
                    }

                    if (Kman.IsNewPress(Microsoft.Xna.Framework.Input.Keys.Left) && itemList[cursorSelected].Type == "Variable")
                    {
                        // Left lowers the value by one and wraps from 0 or below to intMaxValue.
                        if (itemList[cursorSelected].intValue <= 0)
                        {
                            itemList[cursorSelected].intValue = itemList[cursorSelected].intMaxValue;
                        }
                        else
                        {
                            itemList[cursorSelected].intValue--;
                        }
                    }

                    if (Kman.IsCurPress(Microsoft.Xna.Framework.Input.Keys.Z))
                    {
                        return this.itemList[cursorSelected].Id;
                    }
                }
            }
            // Callers receive the literal text "null", not a null reference, when nothing is
            // chosen.
            return "null";

        }

        public void Render(Game1 g)
        {
            // Nothing is drawn while the menu is opening, closing, closed or disabled; Content
            // must already have been set by RenderContent.
            if (menuState.isEnabled == true && menuState.isClosing == false && menuState.isOpening == false && menuState.isClosed == false)
            {
                g.spriteBatch.Draw(this.Content, this.Position, windowDimensions, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0);
                // The cursor is placed 12 pixels left of and 6 pixels below the item, using a 10
                // by 10 region of its texture.
                g.spriteBatch.Draw(this.Cursor, cursorPos + Position+new Vector2(-12,6), new Rectangle(0, 0, 10, 10), Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Flags for the menu's life cycle: opening, then interactive, then closing, then closed.
        /// Update and Render read them to decide what runs.
        /// </summary>
        public struct State
        {
            public bool isOpening;
            public bool isOpen;
            public bool isClosing;
            public bool isEnabled;
            public bool isCursorInMotion;
            public bool isClosed;
        }
        
    }
}
