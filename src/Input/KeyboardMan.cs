/*
 * Keeps the keyboard samples from the current and previous Update calls, so callers can tell a key
 * that just went down, one held across both samples, and one just released.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using WindowsGame3;
using Menus;
#endregion

namespace Input
{
    public class KeyboardMan
    {
        private KeyboardState _lastKeyboardState = new KeyboardState();
        private KeyboardState _currentKeyboardState;
        bool refreshData;
        /// <summary>
        /// Call once per frame before the press checks; the old current sample becomes the last
        /// one, so IsNewPress is true only on the first frame a key is down.
        /// </summary>
        public void Update()
        { 
            _lastKeyboardState = _currentKeyboardState;
            _currentKeyboardState = Keyboard.GetState();  
        }
        public KeyboardState LastKeyboardState{get {return _lastKeyboardState;}}
        public KeyboardState CurrentKeyboardState{ get{ return _currentKeyboardState;} }
        public bool IsNewPress(Keys key)
        {
            return (_lastKeyboardState.IsKeyUp(key) &&
               _currentKeyboardState.IsKeyDown(key));
        }
        public bool IsCurPress(Keys key)
        {
            return (_lastKeyboardState.IsKeyDown(key) &&
               _currentKeyboardState.IsKeyDown(key));   
        }
        public bool IsOldPress(Keys key)
        {
            return (_lastKeyboardState.IsKeyDown(key) &&
               _currentKeyboardState.IsKeyUp(key));
        }

    }
}
