/*
 * Moves a bouncing sprite around an 800 by 600 field with a particle trail, and releases a ring of
 * GhastlyProjectile shots on a repeating timer. Update advances the particles and recenters their
 * emitter, reflects speed at the edges, then tests the next step against every brick and moves
 * only when no live brick is hit. Render draws the particles over the sprite.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Object
{
    public class Ball : iObjects
    {
        private ParticleEngine BallPart;
        /// <summary>
        /// Pixels added to the position per Update; the sign is flipped at the field edges.
        /// </summary>
        public int speedx = 5; public int speedy = 5;
        public bool isNotinCollision = true;
        public struct State
        {
            public bool CanMove;
            public bool isCollideBrick;
            public bool isCollidePad;
        }
        private State state;
        private float m_timerProjectile = 3f;
        private float m_timerProjectileElapsed = 0.0f;
        public Ball(WindowsGame3.Game1 g, Rectangle position)
        {
            this.position = position;
            id = "Ball";
            myTexture = g.Content.Load<Texture2D>("star");
            state.CanMove = true;
            Coloration = Color.White;
            // The particle area starts at the ball but is 600 tall; the emitter is re-centered on
            // the ball every Update.
            BallPart = new ParticleEngine(g, new Rectangle(position.X,position.Y,position.Width,600));
        }

        public override void Render(WindowsGame3.Game1 g)
        {

            g.spriteBatch.Draw(myTexture, position, Coloration);
            BallPart.Render(g);

        }
        public override void Update(WindowsGame3.Game1 g)
        {
            bool isNoCollide = true;
            BallPart.Update(g,g.gametimer);
            BallPart.EmitterPosition.X = position.X + position.Width / 2;
            BallPart.EmitterPosition.Y=position.Y + position.Height / 2;
            Rectangle Future = position;
            m_timerProjectileElapsed += g.gametimer;
            // A ring spawns each time the accumulated g.gametimer reaches 3, then the count
            // restarts from zero.
            if (m_timerProjectileElapsed >= m_timerProjectile)
            {
                GhastlyProjectile.SpawnRing(g, position, 1f);
                m_timerProjectileElapsed = 0f;
            }

              if (state.CanMove == true)
              {
                  // A ball found left of 0 is also pushed to X equal to its own width so the
                  // reflection does not repeat next frame, e.g. X -3 and width 16 turns speedx -5
                  // into 5 and X into 16.
                  if ((position.X < 0) || (position.X > 800 - position.Width))
                  {
                      speedx *= (-1);
                      if (position.X < 0)
                      {
                          position.X = position.Width;
                      }
                  }
                  if ((position.Y < 0))
                  {
                      speedy *= (-1);
                  }
                  if (position.Y > 600 - position.Height)
                  {

                      speedy *= (-1);
                  }
                  Future.X += speedx;
                  Future.Y += speedy;

                  Future.Intersects(g.GameManager.player.position);
                  // Bricks already shrinking away are ignored; the first live overlap stops the
                  // scan.
                  foreach (Brick myObjects in g.GameManager.BrickMan.BrickList)
                  {
                      if (Future.Intersects(myObjects.position) && (myObjects.state.isDestroying == false))
                      {
                          if (isNotinCollision)
                          {
                              isNotinCollision = false;
                          }
                          isNoCollide = false;
                          break;

                      }
                  }
                  // On a hit the ball keeps its old position for this frame and its speed is left
                  // as it is.
                  if (isNoCollide)
                  {
                      position = Future;
                      isNotinCollision = true;
                  }
              }
        }
    }
}
