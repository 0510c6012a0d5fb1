/*
 * A power-up that bobs up and down in place. Spawn puts it in the enemy list, so EnemyManager
 * updates, draws and removes it with the other members.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame3;

namespace Object
{
    public class ExtraLife : PowerUp
    {
        public static Texture2D sprite;
        private float m_timerWave = .5f;
        private float m_timerWaveElapsed;
        public static void Load(ContentManager content)
        {
            sprite = content.Load<Texture2D>("extralife");

        }
        /// <summary>
        /// Copies the rectangle field by field; speed stays as the base class leaves it.
        /// </summary>
        public ExtraLife(Microsoft.Xna.Framework.Rectangle position)
        {
            this.position.X = position.X;
            this.position.Y = position.Y;
            this.position.Width = position.Width;
            this.position.Height = position.Height;
        }
        /// <summary>
        /// Adds to the shared enemy list, so the item does not change NumberofEnemys and is not
        /// counted as a kill.
        /// </summary>
        public static void Spawn(Game1 g, Microsoft.Xna.Framework.Rectangle position)
        {
            g.GameManager.enemyManager.enemyList.Add(new ExtraLife(position));
        }
        public override void Render(Game1 g)
        {
            g.spriteBatch.Draw(sprite, position, Color.White);
        }
        public override void Update(Game1 g)
        {
            // The speed is cast to int each step, so a speed.Y of 1.7 moves one pixel. Reversing
            // the speed every 0.5 of summed gametimer makes the item drift back and forth.
            position.Y += (int)speed.Y;
            m_timerWaveElapsed += g.gametimer;
            if (m_timerWaveElapsed >= m_timerWave)
            {
                speed *= -1;
                m_timerWaveElapsed = 0;
            }
        }
    }
}
