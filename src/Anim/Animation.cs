/*
 * Plays a sprite-sheet animation. Load sets the texture, frame count and rate, UpdateFrame
 * advances the frame index from elapsed time, and DrawFrame cuts one cell out of the sheet by
 * frame column and level row. Load must run before UpdateFrame or DrawFrame, because the
 * constructor sets no texture, frame count or frame time. Play, Pause, Stop and Reset only change
 * the paused flag and the frame counters that UpdateFrame reads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Anim
{
    public class Animation //(but simple)
    {

        /// <summary>
        /// Number of cells per row of the sheet; Frame wraps modulo this value, so it must be above
        /// zero once frames start to advance.
        /// </summary>
        private int framecount;
        private Texture2D myTexture;
        /// <summary>
        /// Seconds per frame, set by Load; for example, 10 frames per second gives 0.1. A rate of 0
        /// gives float infinity, so the frame never advances.
        /// </summary>
        private float TimePerFrame;
        public int Frame;
        private int Width;
        private int Height;
        /// <summary>
        /// Time carried toward the next frame change.
        /// </summary>
        private float TotalElapsed;
        private bool Paused;
        public float Rotation, Scale, Depth;
        public Vector2 Origin;



        public Animation(Vector2 origin, float rotation, float scale, float depth, int width, int height)
        {
            Origin = origin;
            Rotation = rotation;
            Scale = scale;
            Depth = depth;
            Width = width;
            Height = height;
        }

        public void Load(ContentManager content, string asset, int frameCount, int framesPerSec)
        {
            framecount = frameCount;
            myTexture = content.Load<Texture2D>(asset);
            TimePerFrame = (float)1 / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
        }

        public void Load(Texture2D texture, int frameCount, int framesPerSec)
        {
            framecount = frameCount;
            myTexture = texture;
            TimePerFrame = (float)1 / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
        }

        // update the frame the animation is on if animation is playing
        public void UpdateFrame(float elapsed)
        {
            if (Paused)
                return;

            TotalElapsed += elapsed;
            // At most one frame advances per call. With TimePerFrame 0.1 and elapsed 0.25, Frame
            // goes up by one and 0.15 carries over, so the next call advances again.
            if (TotalElapsed > TimePerFrame)
            {
                Frame++;
                // keep the Frame between less than the frameCount
                Frame = Frame % framecount;
                // Subtracting instead of zeroing keeps the overshoot, so the average rate stays at
                // framesPerSec when frame times vary.
                TotalElapsed -= TimePerFrame;
            }
        }

        // draw current frame 
        public void DrawFrame(SpriteBatch batch, Vector2 screenPos, int level)
        {
           
            DrawFrame(batch, Frame, screenPos, level,Color.White);
        }

        // draw current frame, with a colour component
        public void DrawFrame(SpriteBatch batch, Vector2 screenPos,int level, Color color)
        {
            DrawFrame(batch, Frame, screenPos,level, color);
        }

        // draw a certain numbered frame with color component
        public void DrawFrame(SpriteBatch batch, int frame, Vector2 screenPos,int level, Color color)
        {
            // draws a certain frame number 
          Rectangle sourcerect = new Rectangle(Width * frame, Height*level, Width, Height);

            
            // The source cell is column frame and row level of the sheet. For example, frame 2 and
            // level 1 with 32x48 cells read the rectangle at (64, 48). Origin, Rotation, Scale and
            // Depth come from the constructor.
            batch.Draw(myTexture, screenPos,sourcerect, color,Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }

        public bool IsPaused
        {
            get
            {
                return Paused;
            }
        }

        /// <summary>
        /// Rewinds to the first frame without touching Paused, so a playing animation keeps playing
        /// from frame 0.
        /// </summary>
        public void Reset()
        {
            Frame = 0;
            TotalElapsed = 0;
        }

        /// <summary>
        /// Pauses and then rewinds, so a later Play starts from frame 0.
        /// </summary>
        public void Stop()
        {
            Pause();
            Reset();
        }

        /// <summary>
        /// Resumes from the current Frame. Load also clears Paused.
        /// </summary>
        public void Play()
        {
            Paused = false;
        }

        public void Pause()
        {
            Paused = true;
        }

    }
}
