/*
 * The title screen runs two Menu controllers, a main menu and an options menu, and a showOptions
 * flag decides which one is updated and drawn. Each frame the active menu is polled. When it
 * returns anything other than "null", the menu is told to close and the Id of the item under the
 * cursor is stored. Once the menu reports isClosed, that stored Id is switched on to start a game,
 * exit, or swap menus.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;

namespace Menus
{
    public class TitleScreen
    {
        /// <summary>
        /// Only one of the two menus is active at a time, chosen by showOptions.
        /// </summary>
        private Menu MenuController, OptionsMenuController;
        private bool showOptions = false;
        private Texture2D bg;
        /// <summary>
        /// Keeps the chosen item's Id across frames, so the switch can act once the closing menu
        /// reports isClosed. Reset clears it.
        /// </summary>
        private string selection = "";
        
        
        public TitleScreen(Game1 g)
        {            
            // Both menus use the same rectangles and anchor, and their items sit at x 400 in
            // 16-pixel rows.
            MenuController = new Menu(g, new Rectangle(0,0,800,100), new Rectangle(0,0,800,100), new Vector2(0, 500));
            MenuController.itemList.Add(new MenuItem(400, 0, "1P Start", "ngame1", true));
            MenuController.itemList.Add(new MenuItem(400, 16, "2P Start", "ngame2", true));            
            MenuController.itemList.Add(new MenuItem(400, 32, "Exit", "exit", true));
            bg = g.Content.Load<Texture2D>("titlescreen");

            OptionsMenuController = new Menu(g, new Rectangle(0, 0, 800, 100), new Rectangle(0, 0, 800, 100), new Vector2(0, 500));
            // A numeric entry starting at 1 with a maximum of 50.
            OptionsMenuController.itemList.Add(new VariableMenuItem(400, 0, "Number of Lives: ", "null", true, 1, 50));
            OptionsMenuController.itemList.Add(new MenuItem(400, 16, "Sound Enabled: ", "ngame2", true));            
            OptionsMenuController.itemList.Add(new MenuItem(400, 32, "Particles Enabled: ", "options", true));            
            OptionsMenuController.itemList.Add(new MenuItem(400, 48, "Exit", "exit", true));
        }
        /// <summary>
        /// Only the main menu is reset here, and showOptions is left as it is.
        /// </summary>
        public void Reset(Game1 g)
        {
            MenuController.Reset(g);
            selection = "";
        }
        /// <summary>
        /// Only the active menu receives this pass.
        /// </summary>
        public void RenderContent(Game1 g)
        {
            if (showOptions)
                OptionsMenuController.RenderContent(g);
            else
                MenuController.RenderContent(g);  
        }
        public void Render(Game1 g)
        {
            // The background is drawn at its own texture size from the origin before the menu, so
            // the menu appears on top. This needs an open spriteBatch.
            g.spriteBatch.Draw(bg, new Rectangle(0,0,bg.Width,bg.Height),Color.White);
            if (showOptions)
                OptionsMenuController.Render(g);
            else
                MenuController.Render(g);
        }
        public void Update(Game1 g)
        {
            if (showOptions)
                Options(g);
            else
                MainMenu(g);
        }

        private void MainMenu(Game1 g)
        {
            // The returned string is only compared with "null". The Id comes from itemList at
            // cursorSelected, not from the return value.
            if (MenuController.Update(g) != "null")
            {
                MenuController.menuState.isClosing = true;
                selection = MenuController.itemList[MenuController.cursorSelected].Id;
            }

            // This check runs on every frame in which the menu reports it is closed, using
            // whatever selection was stored.
            if (MenuController.menuState.isClosed)
            {
                switch (selection)
                {
                    case "ngame1":
                        // Only the one-player path starts the Transition before the new game is
                        // set up.
                        WindowsGame3.Transition.Show(g);                        
                        g.GameManager.isTwoPlayers = false;
                        g.GameManager.NewGame(g);
                        // Leaving the title state and entering the game state happens after
                        // NewGame has run.
                        g.GameManager.gameState.Title = false;
                        g.GameManager.gameState.Game = true;
                        break;
                    case "ngame2":                        
                        g.GameManager.isTwoPlayers = true;
                        g.GameManager.NewGame(g);
                        g.GameManager.gameState.Title = false;
                        g.GameManager.gameState.Game = true;
                        break;
                    case "options":
                        // The options menu is reset before it is shown, so it opens from its
                        // starting state.
                        OptionsMenuController.Reset(g);
                        showOptions = true;
                        break;
                    case "exit":
                        g.Exit();
                        break;
                }
            }
        }

        private void Help(Game1 g)
        {
        }
        private void initHighScores()
        {
        }
        private void HighScores()
        {
        }
        private void Options(Game1 g)
        {
            // Same polling pattern as MainMenu, applied to the options menu.
            if (OptionsMenuController.Update(g) != "null")
            {
                OptionsMenuController.menuState.isClosing = true;
                selection = OptionsMenuController.itemList[OptionsMenuController.cursorSelected].Id;
            }

            if (OptionsMenuController.menuState.isClosed)
            {
                // Only "options" acts here, resetting the main menu and switching back to it. The
                // "ngame1" and "ngame2" cases do nothing, and any other Id matches no case.
                switch (selection)
                {
                    case "ngame1":
                        break;
                    case "ngame2":
                        break;
                    case "options":
                        MenuController.Reset(g);
                        showOptions = false;
                        break;
                }
            }
        }
    }
}
