/*
 * Implements a straight-flying fireball enemy. SpawnRing adds eight of them to the enemy list, one
 * per straight and diagonal direction. Each moves by its fixed speed every Update until it leaves
 * the 800x600 screen and is flagged dead. Load must set the shared sprite before any is rendered.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using WindowsGame3;
#endregion

namespace Object
{
    public class GhastlyProjectile : BaseEnemy
    {
        private ParticleEngine m_particle;
        public static Texture2D sprite;
        public static void Load(ContentManager content)
        {
            sprite = content.Load<Texture2D>("frieball");
        }
        public static void SpawnRing(Game1 g, Rectangle position, float speed)
        {
            // Diagonal shots move by speed on both axes, so they travel about 1.41 times as far
            // per frame as straight ones.
            SpawnSingle(g, position, 0, speed);
            SpawnSingle(g, position, 0, -speed);
            SpawnSingle(g, position, speed, speed);
            SpawnSingle(g, position, speed, -speed);
            SpawnSingle(g, position, speed, 0);
            SpawnSingle(g, position, -speed, 0);
            SpawnSingle(g, position, -speed, speed);
            SpawnSingle(g, position, -speed, -speed);
        }
        public static void SpawnSingle(Game1 g, Rectangle position, float speedx, float speedy)
        {
            g.GameManager.enemyManager.enemyList.Add(new GhastlyProjectile(g, speedx,speedy,position));

        }
        public GhastlyProjectile(Game1 g, float speedx, float speedy, Rectangle position)
        {
            this.position = position;
            speed.X = speedx;
            speed.Y = speedy;
            m_particle = new ParticleEngine(g, new Rectangle(0, 0, 500, 60), "smoke");
        }
        public override void Render(Game1 g)
        {
            g.spriteBatch.Draw(sprite, position, Color.White);
        }

        public override void Update(Game1 g)
        {
            // isStunned and isDying are reset every frame, undoing any stun or death flag set on
            // the projectile since its last Update.
            state.isStunned = false;
            state.isDying = false;
            position.X += (int)speed.X;
            position.Y += (int)speed.Y;
            m_particle.EmitterPosition.X = position.X;
            m_particle.EmitterPosition.Y = position.Y;
            // The shot is flagged dead once its X leaves 0..800 or its Y leaves 0..600; at speed 4
            // from X 798, that happens after the step to 802.
            if ((position.X > 800) || (position.X < 0))
            { state.isDead = true; }
            if ((position.Y > 600) || (position.Y < 0))
            { state.isDead = true;}

        }

    }
}
