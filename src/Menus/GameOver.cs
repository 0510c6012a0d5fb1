/*
 * Drives the game-over screen, which also serves as the win screen once WinScreen is called. It
 * draws one of two backgrounds under a three-item Menu, and when an item is picked the menu is
 * told to close. Only after the Menu reports isClosed does Update act on the remembered selection:
 * starting a new game, returning to the title screen, or exiting. Reset must be called before the
 * screen is shown again, so the menu replays its opening and the old selection is cleared.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;
#endregion

namespace Menus
{
    public class GameOver
    {
        private Menu MenuController;
        private Texture2D bg, bg2;
        private string selection = "";
        private bool winScreen = false;

        public GameOver(Game1 g)
        {
            // The menu gets two identical 800x100 rectangles and the position (0, 500); the items
            // below sit 16 pixels apart vertically at x 400.
            MenuController = new Menu(g,
                new Rectangle(0, 0, 800, 100), new Rectangle(0, 0, 800, 100), new Vector2(0, 500));

            MenuController.itemList.Add(new MenuItem(400, 0, "Return to Menu", "rmenu", true));
            MenuController.itemList.Add(new MenuItem(400, 16, "Play Again", "pagain", true));
            MenuController.itemList.Add(new MenuItem(400, 32, "Exit", "exit", true));
     
            bg = g.Content.Load<Texture2D>("gameOver");
            bg2 = g.Content.Load<Texture2D>("winscreen");
        }

        public void Reset()
        {
            MenuController.menuState.isOpening = true;
            MenuController.menuState.isEnabled = true;
            MenuController.menuState.isClosed = false;
            MenuController.menuState.isClosing = false;
            selection = "";
        }

        public void RenderContent(Game1 g)
        { MenuController.RenderContent(g); }

        public void Render(Game1 g)
        {
            if (winScreen)
            {
                g.spriteBatch.Draw(bg2, new Rectangle(0, 0, bg.Width, bg.Height), Color.White);
            }
            else
            {
                g.spriteBatch.Draw(bg, new Rectangle(0, 0, bg.Width, bg.Height), Color.White);
            }
            MenuController.Render(g);
        }
        public void Update(Game1 g)
        {

          // Matches the returned string against the keys given to the three MenuItems; a match
          // starts the menu closing and records the choice, so the action waits until the close
          // finishes.
          switch (MenuController.Update(g))
          {
              case "pagain":
                  MenuController.menuState.isClosing = true;
                  selection = "pagain";
                  break;
              case "rmenu":
                  MenuController.menuState.isClosing = true;
                  selection = "rmenu";
                  break;
              case "exit":
                  MenuController.menuState.isClosing = true;
                  selection = "exit";
                  break;  
          }
          if (MenuController.menuState.isClosed)
          {
              WindowsGame3.Transition.Show(g);
              switch (selection)
              {
                  case "pagain":
                      {
                          g.GameManager.gameState.GameOver = false;
                          g.GameManager.gameState.Game = true;
                          g.GameManager.NewGame(g);
                          

                          selection = "pagain";
                          // Clearing winScreen here means the next game-over shows the loss
                          // background unless WinScreen is called again.
                          winScreen = false;
                          break;
                      }
                  case "rmenu":
                      {
                          g.GameManager.gameState.GameOver = false;
                          g.GameManager.titleScreen.Reset(g);
                          g.GameManager.gameState.Title = true;
                          g.GameManager.NewGame(g);
                          selection = "pagain";
                          winScreen = false;
                          break;
                      }
                    case "exit":
                      {
                          g.Exit();
                          selection = "pagain";
                          winScreen = false;
                          break;
                      }
              }
          }
        }

        public void WinScreen()
        {
            winScreen = true;
        }
    }
}
