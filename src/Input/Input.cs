/*
 * Tracks mouse and gamepad input by keeping the states from the previous and current Update call,
 * so press and release tests compare two consecutive samples. MouseCtrl also converts the cursor
 * position into 16-pixel map cells and tests it against rectangles. GamePadMan reads one
 * controller, player one unless an index is given. Each Update must run once per frame before the
 * click or press queries, since those read only the stored pair of states.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Input
{
    public class MouseCtrl
    {
        public int mousex;
        public int mousey;
        /// <summary>
        /// Holds mousex / 16 after integer division, so x 37 stores 2.0, not 2.3125.
        /// </summary>
        private float mousexd16;
        private float mouseyd16;
        public int mousemapx;
        public int mousemapy;
        private ButtonState Butt;
        public MouseState state;
        private Texture2D cursor;
        public string debug = "In Bounds";
        public void Load(ContentManager Content)
        {
            cursor = Content.Load<Texture2D>("cursor");
        }
        public bool MouseInput = true;

        /// <summary>
        /// Previous and current samples. Update shifts newstate into oldstate, so the click tests
        /// see the last two Update calls.
        /// </summary>
        private MouseState oldstate = new MouseState();
        private MouseState newstate = new MouseState();

        /// <summary>
        /// True while the left button is held in both of the last two samples.
        /// </summary>
        public bool LeftClick()
        {
            if (oldstate.LeftButton == ButtonState.Pressed && newstate.LeftButton == ButtonState.Pressed)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True for one Update only: the sample where the left button goes from pressed to
        /// released.
        /// </summary>
        public bool NewLeftClick()
        {
            if (oldstate.LeftButton == ButtonState.Pressed && newstate.LeftButton == ButtonState.Released)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same tests as the left-button pair, applied to the right button.
        /// </summary>
        public bool RightClick()
        {
            if (oldstate.RightButton == ButtonState.Pressed && newstate.RightButton == ButtonState.Pressed)
            {
                return true;
            }
            return false;
        }
        public bool NewRightClick()
        {
            if (oldstate.RightButton == ButtonState.Pressed && newstate.RightButton == ButtonState.Released)
            {
                return true;
            }
            return false;
        }
        public void Update()
        {
            // Mouse.GetState is read again below. The position fields come from this read, and the
            // click pair comes from the last read.
            state = Mouse.GetState();
            MouseState mouse = Mouse.GetState();
            mousex = state.X;
            mousey = state.Y;
            mousexd16 = mousex / 16;
            mouseyd16 = mousey / 16;
            mousemapx = (int)mousexd16;
            mousemapy = (int)mouseyd16;

            // Cells are clamped at 0 when the cursor is left of or above the window; there is no
            // upper clamp.
            if (mousemapx < 0)
            {
                mousemapx = 0;
            }
            if (mousemapy < 0)
            {
                mousemapy = 0;
            }
            oldstate = newstate;
            newstate = Mouse.GetState();
        }
        /// <summary>
        /// Draws the texture passed in at the cursor point, not the cursor field set by Load.
        /// </summary>
        public void Render(Texture2D Cursor, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Cursor, new Vector2(mousex, mousey), Color.White);
        }
        /// <summary>
        /// Uses strict comparisons, so a point on the rectangle's edge counts as outside. With x 10
        /// and w 20, mousex 10 and mousex 30 both fail. The debug field records the last result.
        /// </summary>
        public bool BetweenBounds(int x, int y, int w, int h)
        {
            if (mousex > x && mousex < x + w && mousey > y && mousey < y + h)
            {
                debug = "In Bounds";
                return true;
            }
            else
            {
                debug = "Not In Bounds";
                return false;
            }
        }

    }


    public class GamePadMan
    {
        private GamePadState _lastGamePadState;
        private GamePadState _currentGamePadState;
        private bool refreshData;


        /// <summary>
        /// Samples player one. The overload samples a chosen pad but shares the same last and
        /// current fields, so switching indexes between calls compares two different pads.
        /// </summary>
        public void Update()
        {
            _lastGamePadState = _currentGamePadState;
            _currentGamePadState = GamePad.GetState(PlayerIndex.One);

        }

        public void Update(PlayerIndex index)
        {
            _lastGamePadState = _currentGamePadState;
            _currentGamePadState = GamePad.GetState(index);

        }

        public GamePadState LastGamePadState
        {
            get { return _lastGamePadState; }
        }

        public GamePadState CurrentGamePadState
        {
            get { return _currentGamePadState; }
        }

        /// <summary>
        /// Up then down: true only on the first Update after the press.
        /// </summary>
        public bool IsNewPress(Buttons button)
        {
            if (_lastGamePadState.IsButtonUp(button) && _currentGamePadState.IsButtonDown(button))
            {
                return true;
            }
            return false;
        }

         /// <summary>
         /// Held in both samples: true on every Update after the first one of the press.
         /// </summary>
         public bool IsCurPress(Buttons button)
        {
            if (_lastGamePadState.IsButtonDown(button) && _currentGamePadState.IsButtonDown(button))
            {
                return true;
            }
            return false;
        }
          /// <summary>
          /// Down then up: true on the single Update after the release.
          /// </summary>
          public bool IsOldPress(Buttons button)
        {
            if (_lastGamePadState.IsButtonDown(button) && _currentGamePadState.IsButtonUp(button))
            {
                return true;
            }
            return false;
        }
    }


}
