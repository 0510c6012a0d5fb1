/*
 * Drives a boss that cycles through three timed phases, fires projectiles, loses one life per stun
 * and plays a timed death. Each Update moves by speed first, then either advances the death timer
 * or runs the current phase behavior, the shot timer and the stun timer, and finally calls the
 * base Update. The phase methods change speed and position and switch m_Phase, so a switch shows
 * in the next frame's movement. Render picks a tint from the stun and dying flags.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Object
{
    public class GhastlyDarklord : MovingObjects
    {
        /// <summary>
        /// Holds 0, 1 or 2 and starts at 0.
        /// </summary>
        private byte m_Phase;
        private float m_timerProjectile = 3.0f;
        private float m_timerProjectileElapsed = 0.0f;
        private float m_timerPhase1 = 4.0f;
        private float m_timerPhase1Elapsed = 0.0f;
        private float m_timerPhase1Wave = 2.0f;
        private float m_timerPhase1WaveElapsed =0.0f;
        private float m_timerPhase2 = 4.0f;
        private float m_timerPhase2Elapsed = 0.0f;
        private float m_timerPhase3 = 4.0f;
        private float m_timerPhase3Elapsed = 0.0f;
        private bool m_isStunned = false;
        private float m_timerStunned = 2;
        private float m_timerStunnedElapsed = 0.0f;
        /// <summary>
        /// Four stuns bring this to 0, which starts the dying sequence on the next Update.
        /// </summary>
        private int m_lifeCurrent = 4;
        private float m_timerDeathAnimation = 6.0f;
        private float m_timerDeathAnimationElapsed = 0.0f;
        private float m_timerDeathFade = 0.5f;
        private float m_timerDeathFadeElapsed = 0.0f;
        private float m_projectileSingleSpeed = 3f;
        private bool m_didDamage = false;
        private Rectangle m_OldPosition;
        private Anim.Animation m_anim;
        private int m_frame;
        public GhastlyDarklord(WindowsGame3.Game1 g)
        {
            position.X = 350;
            position.Y = 400;
            position.Width = 45;
            position.Height = 45;
            speed.Y = -1;
            speed.X = 1;
            m_anim = new Anim.Animation(new Vector2(0, 0), 0F, 1, 0, 45, 45);
            m_anim.Load(g.Content, "ghastly",0,1);
            m_frame = 0;



        }
        public override void Update(WindowsGame3.Game1 g)
        {
            // Runs once, because isDying is set here; the boss is put back at 350,400 and moves
            // down 1 pixel per frame while the 6-unit death timer runs.
            if (m_lifeCurrent <= 0 && state.isDying == false) 
            { 
                state.isDying = true; 
                position.X = 350; 
                position.Y = 400; 
                speed.Y = 1; 
            }

            // Speed is cast to int, so any fraction is dropped.
            position.X += (int)speed.X;
            position.Y += (int)speed.Y;
            
            if (state.isDying == true)
            {
                state.isStunned = false;
                m_timerDeathAnimationElapsed += g.gametimer;
                if (m_timerDeathAnimationElapsed >= m_timerDeathAnimation) { state.isDead = true; EnemyManager.GhastlyDead = true; }
                doDyingAnimation(g);
            }
            else
            {
                if (m_Phase == 0) { PhaseOneBehavior(g); }
                else if (m_Phase == 1) { PhaseTwoBehavior(g); }
                else if (m_Phase == 2) { PhaseThreeBehavior(g); }

                // The interval for the next shot is set when a shot fires: 3 for m_Phase 0, 1 for
                // the others. The timer still restarts while stunned, so a stun skips that shot
                // rather than delaying it.
                m_timerProjectileElapsed += g.gametimer;
                if (m_timerProjectileElapsed >= m_timerProjectile)
                {
                    if (state.isStunned == false)
                    {
                        if (m_Phase == 0)
                        {
                            m_timerProjectile = 3f;
                            GhastlyProjectile.SpawnRing(g, new Rectangle(position.X, position.Y, 24, 30), 1.0f);
                        }
                        else if (m_Phase == 1)
                        {
                            m_timerProjectile = 1f;
                            GhastlyProjectile.SpawnSingle(g, position, m_projectileSingleSpeed, speed.Y);
                        }
                        else if (m_Phase == 2)
                        {
                            m_timerProjectile = 1f;
                            GhastlyProjectile.SpawnSingle(g, position, m_projectileSingleSpeed, speed.Y);
                        }

                    }
                    // Flips every window whether or not a shot fired, so successive single shots
                    // alternate between +3 and -3.
                    m_projectileSingleSpeed *= -1;
                    m_timerProjectileElapsed = 0f;
                }
                if (state.isStunned == true)
                {
                    // m_didDamage limits the loss to one life per stun; it and the stun flag are
                    // cleared together when the 2-unit stun timer expires.
                    if(m_didDamage==false)
                    {
                            m_lifeCurrent -= 1;
                            m_didDamage = true;
                            
                    }

                    m_timerStunnedElapsed += g.gametimer;
                    if (m_timerStunnedElapsed >= m_timerStunned)
                    {
                        m_timerStunnedElapsed = 0f;
                        state.isStunned = false;
                        m_didDamage = false;
                    }
                }
            }
            base.Update(g);
            
        }
        public override void Render(WindowsGame3.Game1 g)
        {
            Color Coloration = Color.White;
            // A stun lowers the alpha to 50; dying overrides it with a red tint.
            if (state.isStunned == true) { Coloration = new Color(Color.White, 50); }
            if (state.isDying == true)
            {
              
                m_anim.DrawFrame(g.spriteBatch, m_Phase,new Vector2(position.X, position.Y), 0, new Color(Color.Red, 150));
            }
            else
            {
                m_anim.DrawFrame(g.spriteBatch, m_Phase, new Vector2(position.X, position.Y), 0, Coloration);
            }
        }

        private void doDyingAnimation(WindowsGame3.Game1 g)
        {
            
        }
        /// <summary>
        /// In m_Phase 0 the boss bounces vertically between Y 10 and 550 while its horizontal
        /// direction reverses every 2 units; after 4 units it moves to X 90 with no horizontal
        /// speed and enters m_Phase 1.
        /// </summary>
        private void PhaseOneBehavior(WindowsGame3.Game1 g)
        {
            m_frame = 0; //For display reasons on Animation
            if (position.Y < 10) { speed.Y = 1; }
            if (position.Y > 550) { speed.Y = -1; }
            m_timerPhase1Elapsed += g.gametimer;
            if (m_timerPhase1Elapsed >= m_timerPhase1)
            {
                m_Phase = 1;
                speed.X = 0f;
                position.X = 90;
                position.Y = 400;
                m_timerPhase1Elapsed = 0f; m_timerPhase1WaveElapsed = 0f;
            }
            
            m_timerPhase1WaveElapsed +=g.gametimer;
            if (m_timerPhase1WaveElapsed > m_timerPhase1Wave) { speed.X = speed.X * -1; m_timerPhase1WaveElapsed = 0f; }
        }
        /// <summary>
        /// m_Phase 1 forces upward drift of 1 pixel per frame for 4 units, then jumps to X 630 and
        /// enters m_Phase 2.
        /// </summary>
        private void PhaseTwoBehavior(WindowsGame3.Game1 g)
        {
            speed.Y = -1;
            m_timerPhase2Elapsed += g.gametimer;
            if (m_timerPhase2Elapsed >= m_timerPhase2)
            {
                m_Phase = 2;
                speed.X = 0f;
                position.X = 630;
                position.Y = 400;
                m_timerPhase2Elapsed = 0f;
            }
        }
        /// <summary>
        /// m_Phase 2 reuses the m_timerPhase2 fields, so it also lasts 4 units and keeps the upward
        /// drift set in m_Phase 1; it then returns to X 350 with horizontal speed 2 for m_Phase 0.
        /// </summary>
        private void PhaseThreeBehavior(WindowsGame3.Game1 g)
        {
            m_frame = 2; //For display reasons on Animation
            m_timerPhase2Elapsed += g.gametimer;
            if (m_timerPhase2Elapsed >= m_timerPhase2)
            {
                m_Phase = 0;
                speed.X = 2f;
                position.X = 350;
                position.Y = 400;
                m_timerPhase2Elapsed = 0f;
            }
        }
        
        

      

    }
}
