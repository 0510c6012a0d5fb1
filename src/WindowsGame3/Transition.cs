/*
 * Runs a full-screen wipe in which columns of brick tiles slide in over a snapshot of the game,
 * then slide back out. Show draws the current scene into an off-screen target and starts the wipe;
 * Update advances two columns each time one finishes and calls GameManager.Update once when the
 * screen is covered and once when it is uncovered; Render draws the finished columns and the two
 * moving ones. All state is static, so one wipe runs at a time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;

namespace WindowsGame3
{
    public class Transition
    {
        static public bool isRunning = false;
        static bool isDoneHiding = false;
        static bool isRowDone = false;
        static float m_timerWave = 0.175f;
        static float m_timerWaveElapsed = 0f;
        /// <summary>
        /// Vertical offset of the moving columns, shared by both DrawRowDescending calls in a
        /// frame.
        /// </summary>
        static int y = -600;
        static int dir = 1;
        static RenderTarget2D r_target;
        static Texture2D sprite;
        static Texture2D background;
        static int row = 0;
        public static void Load(Game1 g, ContentManager content)
        {
            sprite = content.Load<Texture2D>("brick");
            r_target = new RenderTarget2D(g.GraphicsDevice, 800,600, false, SurfaceFormat.Color, DepthFormat.None);
        }
         
        public static void Render(Game1 g)
        {
            // The snapshot is drawn only during the covering pass.
            if (dir == 1 && isRunning == true) { g.spriteBatch.Draw(background, new Rectangle(0, 0, 800, 600), Color.White); }
            if (row < 25)
            {
                DrawPreviousRows(row, g);
                DrawRowDescending(row, g);
                DrawRowDescending(row+1, g);
                
            }
            else
            {
                DrawPreviousRows(row,g);
            }
        }
        public static void Update(Game1 g)
        {
            
            if (isRowDone == true)
            {
                isRowDone=false;
                // Columns advance two at a time: 0, 2 through 24, then 26 turns the wipe around.
                // isRowDone stays true there, so the next Update steps straight back to 24.
                row = row + 2*dir;
                if (row >= 25)
                {
                    g.GameManager.Update(g);
                    dir = -1;
                    y = 0; //Since we flip it we can gamble it as 0
                    isRowDone = true;
                }
                if (row <= -1)
                {
                    g.GameManager.Update(g);
                    dir = 1;
                    y = -600;
                    isRowDone = true;
                    isRunning = false;
                }
            }
        }

        public static void Show(Game1 g)
        {
            g.GraphicsDevice.SetRenderTarget(r_target);
            g.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, new Color(Color.White, 0), 1f, 0);
            g.spriteBatch.Begin();
            g.GameManager.Render(g);
            g.spriteBatch.End();
            g.GraphicsDevice.SetRenderTarget(null);

            // The same render target is reused, so each Show replaces the previous snapshot.
            background = r_target;
            Reset();
            isRunning = true;
        }
        private static void Reset()
        {
            isRunning = false;
            isDoneHiding = false;
            isRowDone = false;
            m_timerWaveElapsed = 0f;
            y = -600;
            dir = 1;
            row = 0;
        }
        /// <summary>
        /// Tiles are 32 wide and 30 tall and column x sits at x times 32, so 25 columns span 800
        /// pixels; the dark copy offset by 2 pixels is a shadow.
        /// </summary>
        private static void DrawPreviousRows(int x, Game1 g) //Draws Previous Blocks shaded
        {
            for (int j = 0; j <= 24; j++)
            {
                for (int i=0;i<x;i++)
                {
                    g.spriteBatch.Draw(sprite, new Rectangle((i) * (32) + 2, (j) * 30 + 2, 32, 30), new Color(0,0,0,50));
                    g.spriteBatch.Draw(sprite, new Rectangle((i) * (32), (j) * 30, 32, 30), Color.White);                
                }
            }
        }
        private static void DrawRowDescending(int x,Game1 g)
        {
            // Each call moves y by 30 in the current direction, so the two calls per frame move it
            // 60; from -600 it reaches 0 after 10 frames, ending the column.
            y = y + (30)*dir;
            for (int i = 0; i <= 20; i++)
            {
                g.spriteBatch.Draw(sprite, new Rectangle((x) * (32) + 2, (i) * 30 + 5, 32, 30), new Color(0,0,0,50));
                g.spriteBatch.Draw(sprite, new Rectangle((x) * (32), y+(i) * 30, 32, 30), Color.White);
                
            }

            if (y >= 0)
            {
                isRowDone = true;
                y = -600*dir;
            }
            // On the way back y falls from 0 to -600 in the same steps before the column counts as
            // done.
            if (y <= -600 && dir == -1)
            {
                isRowDone = true;
                y = 0;
            }
        }


        
    }

}
