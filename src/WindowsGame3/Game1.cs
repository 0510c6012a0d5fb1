/*
 * Game1 sets up an 800x600 window, builds the game manager, and loads shared static content. Each
 * frame it stores the elapsed seconds in gametimer. It then updates either the game manager or,
 * while a transition runs, only the transition. Draw clears the screen, calls RenderContent
 * outside the sprite batch, and then draws the game and any running transition inside a single
 * Begin/End pair.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;
        public Map.GameMan GameManager;
        /// <summary>
        /// Seconds elapsed in the last frame. Object timers such as stun, jump and bob add it up
        /// each frame.
        /// </summary>
        public float gametimer = 0.0f;
        public GameTime gtime;
        public SpriteFont Font;
        public Menus.TitleScreen tstest;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.IsFullScreen = false;
            Content.RootDirectory = "Content";
        }
        protected override void Initialize()
        {

            // These 800x600 sizes match the 800 and 600 bounds hard-coded in the enemy wrap and
            // floor checks.
            graphics.PreferredBackBufferHeight = 600;
            graphics.PreferredBackBufferWidth = 800;
            graphics.ApplyChanges();
            base.Initialize();
        }
        protected override void LoadContent()// Add Contents here
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            
            GameManager = new Map.GameMan(this);

            Data.LevelData.Init();
            // These static loads fill class-level textures so that instances created later can
            // draw.
            Object.SkeletronEnemy.Load(Content);
            Object.GhastlyProjectile.Load(Content);
            Object.Invincible.Load(Content);
            Object.ExtraLife.Load(Content);
            Object.JumpingEnemy.Load(Content);
            Transition.Load(this, Content);
            Font = Content.Load<SpriteFont>("font");
        }
        protected override void UnloadContent()// Unused atm
        {            
        }
        protected override void Update(GameTime gameTime)
        {
            gametimer = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // While a transition runs, the game manager is not updated, so game state holds still.
            if (!Transition.isRunning)
            {
                GameManager.Update(this);
            }
            else
            {
                Transition.Update(this);
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            // Called before spriteBatch.Begin, so this pass cannot draw through the batch opened
            // below.
            GameManager.RenderContent(this);
            spriteBatch.Begin();
            GameManager.Render(this);
            if (Transition.isRunning)
            {
                // The transition is drawn last, over the game.
                Transition.Render(this);
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
