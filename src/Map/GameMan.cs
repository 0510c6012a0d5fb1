/*
 * Runs one game session. It owns the input managers, players, ball, brick and enemy managers, and
 * menus. Each frame, Update reads input, applies the flags in gameState, updates the play objects
 * and then moves the level on, while Render draws whichever screens the flags select. Level
 * settings come from Data.Level.data.levelList at index curLevel - 1, so curLevel must stay
 * between 1 and the list's count. Scores and lives live in the static PlayerStats arrays, and kill
 * counts and boss death live in EnemyManager, so NewGame resets those shared values before
 * rebuilding the players and bricks.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using WindowsGame3;
using Object;
using Input;

namespace Map
{
    public class GameMan
    {
        public Input.KeyboardMan kbman = new Input.KeyboardMan();
        public Input.MouseCtrl mouse = new MouseCtrl();
        public Input.GamePadMan gpadman = new Input.GamePadMan();
        public Object.EnemyManager enemyManager = new Object.EnemyManager();
        public Menus.TitleScreen titleScreen;
        public Menus.GameOver gameOver;
        public Object.BrickGenerator BrickMan = new BrickGenerator();
        public Player player;
        public Player player2;
        public Ball ball;
        public ParticleEngine PartTest;
        public Texture2D Cursor;
        public Texture2D pixel;
        public Texture2D background;
        public int curLevel = 1;
        public bool isbetweenLevels = true;
        /// <summary>
        /// Length of the GET READY pause, compared against the sum of g.gametimer added on each
        /// Update.
        /// </summary>
        public float betweenLevelsTime = 6f;
        public float betweenLevelsElapsed;
        public bool isTwoPlayers = true;
        public bool isPaused = false;
        /// <summary>
        /// Counts Updates while PauseMenu is set; B closes the menu only once this exceeds 10.
        /// </summary>
        public int pausecounter;
        public const int MaxLevel = 50;
        public int EditWidth;
        public int EditHeight;
        public int EditOffSet;
        public GameMan.GameState gameState = new GameMan.GameState();
        private bool isBoss=false;
        private bool isFireball;
        /// <summary>
        /// Independent flags, not one exclusive mode: several can be true in the same frame, and
        /// Update and Render test each one on its own.
        /// </summary>
        public struct GameState
        {
            public bool ResetObjects;
            public bool Title;
            public bool Game;
            public bool Menu;
            public bool Credits;
            public bool GameOver;
            public bool MenuEnabled;
            public bool Transition;
            public bool PauseUpdate;
            public bool PauseRender;
            public bool PauseMenu;
            public bool AdvanceLevel;
            public int TransitionState;
            public bool Editor;
        }

        public GameMan(Game1 g)
        {
            Cursor = g.Content.Load<Texture2D>("cursor");
            pixel = g.Content.Load<Texture2D>("bg");
            background = g.Content.Load<Texture2D>("background");
            gameState.Game = false;
            gameState.Editor = false;
            gameState.Title = true;
            EditWidth = 64;
            EditHeight = 32;
            // NewGame runs before titleScreen and gameOver exist; it only touches players, ball,
            // bricks, enemies and the shared stats.
            NewGame(g);
            EditOffSet = 0;
            titleScreen = new Menus.TitleScreen(g);
            gameOver = new Menus.GameOver(g);
        }

        public void RenderContent(Game1 g)
        {
            if (gameState.Title)
            {
                titleScreen.RenderContent(g);
            }
            if (gameState.GameOver)
            {
                gameOver.RenderContent(g);
            }
        }

        public void NewGame(Game1 g)
        {
            enemyManager.EnemiesKilled = 0;
            enemyManager.Empty();
            curLevel =1;
            isBoss=true;
            // Player.NumInPlay is static and is zeroed before the new players are constructed.
            Player.NumInPlay = 0;
            player = new Player(g, new Rectangle(368, 520, 19, 31));
            GameData.PlayerStats.score[0] = 0;
            GameData.PlayerStats.Lives[0] = 5;
            isbetweenLevels = true;
            betweenLevelsElapsed = 0;
            if (isTwoPlayers)
            {
                // The second player is built with PlayerIndex.One and uses score and lives slot 1.
                player2 = new Player(g, new Rectangle(368, 520, 19, 31), PlayerIndex.One);
                GameData.PlayerStats.score[1] = 0;
                GameData.PlayerStats.Lives[1] = 5;
            }
            enemyManager.Empty();
            BrickMan.Empty();
            ball = new Ball(g, new Rectangle(368, 300, 32, 32));
            PartTest = new ParticleEngine(g, new Rectangle(0, 0, MaxLevel, 600));
            // Floor row: 63 bricks at y 568, running from x -200 to 1784, much wider than the
            // 800-pixel background that Render draws.
            for (int i = 0; i < 63; i++)
            {
                BrickMan.BrickList.Add(new Object.Brick(g, new Rectangle(-200 + (32 * i), (1) * 600 - 32, 32, 32), Color.Red));
            }
            // Platform rows sit at y 418, 268 and 118. j 1 makes one row of 16 from x 150 to 630.
            // The other two rows split into a left run from x -200 to 280 and a right run from x
            // 500 to 980.
            for (int j = 0; j < 3; j++)
            {
                if (j == 1)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        BrickMan.BrickList.Add(new Object.Brick(g, new Rectangle(150 + (32 * i), 418 - (150 * j), 32, 32), Color.Red));
                    }
                }
                else
                {
                    for (int i = 0; i < 16; i++)
                    {
                        BrickMan.BrickList.Add(new Object.Brick(g, new Rectangle(-200 + (32 * i), 418 - (150 * j), 32, 32), Color.Red));
                    }
                    for (int i = 0; i < 16; i++)
                    {
                        BrickMan.BrickList.Add(new Object.Brick(g, new Rectangle(500 + (32 * i), 418 - (150 * j), 32, 32), Color.Red));
                    }
                }
            }
        }

        public void Update(Game1 g)
        {
            // Input is sampled first, so every press check in this frame compares fresh states.
            mouse.Update();
            gpadman.Update();
            kbman.Update();

            if (gameState.GameOver)
            {
                // Game still being set marks the first GameOver frame, so the screen is reset once
                // and play stops.
                if (gameState.Game)
                {
                    gameOver.Reset();
                    gameState.Game = false;
                }
                gameOver.Update(g);
            }
            // While this flag is set the play objects stay frozen, and ResetObjects runs each
            // frame until Start is released.
            if (gameState.ResetObjects)
            {
                gameState.PauseUpdate = true;
                ResetObjects(g,false);
            }
            // AdvanceLevel adds the new bricks once, then sets ResetObjects so the following
            // frames wait for Start.
            if (gameState.AdvanceLevel)
            {
                gameState.PauseUpdate = true;
                ResetObjects(g,true);
                gameState.ResetObjects = true;
            }
            if (gameState.PauseMenu)
            {
                gameState.PauseUpdate = true;
                if (gpadman.IsCurPress(Buttons.B) && pausecounter > 10)
                {
                    gameState.PauseMenu = false;
                    gameState.PauseUpdate = false;
                }
                pausecounter++;
            }

            // Enter toggles the pause on release, so holding it does not flip the pause every
            // frame.
            if (kbman.IsOldPress(Keys.Enter))
            {
                gameState.PauseUpdate = !gameState.PauseUpdate;
            }
            if (gameState.Game && !gameState.PauseUpdate)
            {
                // Reaching level 48 shows the win screen, but the objects below still update in
                // this same frame.
                if (curLevel >= 48)
                {
                    gameOver.WinScreen();
                    gameState.GameOver = true;
                }
                // Render also reads isFireball, so the ball is drawn only on levels whose entry
                // has fireballs.
                isFireball = Data.Level.data.levelList[curLevel - 1].hasFireballs;
                if (isFireball)
                {
                    ball.Update(g);
                }
                player.Update(g);
                if (isTwoPlayers)
                {
                    player2.Update(g);
                }
                enemyManager.Update(g);
                BrickMan.Update(g);
            }
            if (gameState.Title)
            {
                titleScreen.Update(g);
            }

            // This check and the boss check below run on every Update, outside the Game and pause
            // test. A normal level ends once EnemiesKilled reaches numOfEnemies; for example, with
            // 10 needed, the tenth kill moves to the next level.
            if (Data.Level.data.levelList[curLevel - 1].numOfEnemies <= enemyManager.EnemiesKilled && !Data.Level.data.levelList[curLevel - 1].isBossLevel)
            {
                curLevel++;
                enemyManager.EnemiesKilled = 0;
                enemyManager.Empty();
                Transition.Show(g);
                isbetweenLevels = true;

            }
            // A boss level, read from the current entry at curLevel - 1, ends when the boss dies.
            if (Data.Level.data.levelList[curLevel - 1].isBossLevel)
            {
                // Called every frame, but it adds the boss only once until enemyManager.Empty
                // clears its spawned flag.
                enemyManager.SpawnGhastly(g);
                if (EnemyManager.GhastlyDead)
                {
                    curLevel++;
                    enemyManager.EnemiesKilled = 0;
                    enemyManager.Empty();
                    Transition.Show(g);
                    isbetweenLevels = true;
                    // GhastlyDead is static, so it is cleared here; otherwise the next boss level
                    // would end on its first frame.
                    EnemyManager.GhastlyDead = false;
                }
            
            }
            // betweenLevelsElapsed restarts from 0 each time, so the GET READY banner lasts until
            // the summed frame times pass 6.
            if (isbetweenLevels)
            {
                betweenLevelsElapsed += g.gametimer;
                if (betweenLevelsElapsed > betweenLevelsTime)
                {
                    isbetweenLevels = false;
                    betweenLevelsElapsed = 0;
                }
            }
        }

        public void Render(Game1 g)
        {
            if (gameState.GameOver)
            {
                gameOver.Render(g);
            }
            if (gameState.Game && !gameState.PauseRender)
            {
                // The background is drawn first over the full 800x600 area, then the play objects
                // in this order.
                g.spriteBatch.Draw(background, new Rectangle(0, 0, 800, 600), new Color(Color.White, 255));
                if (isFireball)
                {
                    ball.Render(g);
                }
                player.Render(g);
                if (isTwoPlayers)
                {
                    player2.Render(g);
                }
                BrickMan.Render(g);
                enemyManager.Render(g);
                PartTest.Render(g);
                DrawHud(g);
            }
            if (gameState.Title)
            {
                titleScreen.Render(g);
            }

        }
        /// <summary>
        /// HUD text positions: player one at x 10, player two at x 180, and the level banner near
        /// the screen centre.
        /// </summary>
        public void DrawHud(Game1 g)
        {
                        //players
            g.spriteBatch.DrawString(g.Font, "Lives:" + GameData.PlayerStats.Lives[0], new Vector2(10, 25), Color.White);
            g.spriteBatch.DrawString(g.Font, "Score:" + GameData.PlayerStats.score[0], new Vector2(10, 37), Color.White);
            if (isTwoPlayers)
            {
                g.spriteBatch.DrawString(g.Font, "Lives:" + GameData.PlayerStats.Lives[1], new Vector2(180, 25), Color.White);
                g.spriteBatch.DrawString(g.Font, "Score:" + GameData.PlayerStats.score[1], new Vector2(180, 37), Color.White);
            }
            if (isbetweenLevels)
            {
                g.spriteBatch.DrawString(g.Font, "Level " + curLevel + ", GET READY", new Vector2(300, 300), Color.White);
            }
        }
        public void ResetObjects(Game1 g, bool ReloadBricks)
        {
            // The ball restarts at (368, 268) with no sideways speed and speedy 5.
            ball.position.X = 368;
            ball.position.Y = 268;
            ball.speedx = 0;
            ball.speedy = 5;
            // Bricks are added only for a level advance while the flag is still set. Clearing the
            // flag here stops a second grid from being added on the next frame.
            if (ReloadBricks && gameState.AdvanceLevel)
            {
                // Ten columns by three rows of 64x32 bricks, x 100 to 676 and y 32 to 96, added to
                // the bricks already in the list.
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        BrickMan.BrickList.Add(new Object.Brick(g, new Rectangle(100 + (64 * i), 32 + (32 * j), 64, 32), Color.Yellow));
                    }
                }
                gameState.AdvanceLevel = false;
            }
            // Releasing Start ends the reset wait and resumes updates.
            if (gpadman.IsOldPress(Buttons.Start))
            {
                gameState.ResetObjects = false;
                gameState.PauseUpdate = false;
            }
        }
    }
}
