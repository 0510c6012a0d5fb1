/*
 * ParticleEngine emits at most one particle per ParticleAnimTime interval while isEmitting is set
 * and the count is below MaxParticle. Each particle starts as a small square at the emitter with
 * random life, fade rate, color and speed, and heads toward a random point below the emitter.
 * Update steps every particle toward its destination, fades its alpha and life, and removes spent
 * ones. The Particle constructor increments CurrentParticleCount and Update decrements it on
 * removal, so the count matches the list only when particles are both built and added here.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;
namespace Object
{
    public class Particle
    {
        /// <summary>
        /// Life drops by Degrade on each Update, and Alpha drops by Speed.
        /// </summary>
        public int Life, Degrade;
        public Color Coloration;
        public byte Alpha;
        public Rectangle position, destination;
        public int Speed;

        public Particle(ParticleEngine eng, int Life, int Degrade, Color Coloration, byte Alpha, Rectangle position, Rectangle destination, int speed)
        {
            this.Life = Life;
            this.Degrade = Degrade;
            this.Coloration = Coloration;
            this.Alpha = Alpha;
            this.position = position;
            this.destination = destination;
            this.Speed = speed;
            // Registers itself in the engine's count; adding it to ParticleCollection is left to
            // the caller.
            eng.CurrentParticleCount++;
            
        }
        ~Particle()
        {
        }
    }
    public class ParticleEngine
    {
        public int CurrentParticleCount = 0, MaxParticle = 500;
        public bool isEmitting = true;
        public Rectangle EmitterPosition, EmitterCenter;
        /// <summary>
        /// Because MinLife equals MaxLife, rand.Next(MinLife, MaxLife) returns exactly that value,
        /// here 50.
        /// </summary>
        public int MaxLife = 50, MinLife = 50, MaxDegrade = 5;
        public List<Particle> ParticleCollection = new List<Particle>();
        public Random rand = new Random();
        public float TotalElapsed = 0.0f, ParticleAnimTime = .03f;
        public Texture2D Particle;
        /// <summary>
        /// Spawning picks an index with rand.Next(1, 5), which gives 1 to 4. So colors come from
        /// entries 1 to 4: Yellow once and Orange and OrangeRed twice each.
        /// </summary>
        public List<Color> ColorList = new List<Color>();
        public float Rotation = 0.5f;
        public ParticleEngine(Game1 g, Rectangle Position)
        {
            EmitterPosition = Position;
            Particle = g.Content.Load<Texture2D>("star");
            ColorList.Add(Color.Yellow);
            ColorList.Add(Color.Yellow);
            ColorList.Add(Color.Orange);
            ColorList.Add(Color.Orange);
            ColorList.Add(Color.OrangeRed);
            ColorList.Add(Color.OrangeRed);

        }
        /// <summary>
        /// The named-texture variant allows up to 10 particles, each with life 300, all tinted
        /// white.
        /// </summary>
        public ParticleEngine(Game1 g, Rectangle Position, string name)
        {
            EmitterPosition = Position;
            Particle = g.Content.Load<Texture2D>(name);
            MaxParticle = 10;
            MaxLife = 300;
            MinLife = 300;
            ColorList.Add(Color.White);
            ColorList.Add(Color.White);
            ColorList.Add(Color.White);
            ColorList.Add(Color.White);
            ColorList.Add(Color.White);
            ColorList.Add(Color.White);
        }
        public void Render(Game1 g)
        {
            foreach (Particle p in ParticleCollection)
            {
                Rectangle rec = new Rectangle(p.position.X + (p.position.Width / 2), p.position.Y + (p.position.Height / 2), 0, 0);
                // The whole texture is stretched into the particle's rectangle and tinted with
                // Coloration at the particle's own Alpha, which replaces the alpha built into the
                // color.
                g.spriteBatch.Draw(Particle, p.position, new Rectangle(0, 0, Particle.Width, Particle.Height), new Color(p.Coloration, p.Alpha), 0, new Vector2(0, 0), SpriteEffects.None, 0);
            }
        }
        public void Update(Game1 g, float elapsed)
        {
            // A new particle's square side is 15 to 29 pixels, anchored at the emitter's top-left
            // corner.
            int sizeConst = rand.Next(15,30);
            // This is the emitter's bottom-right corner. Destinations fall between the emitter's
            // left and right edges and in a band one emitter-height tall below it. For example, an
            // emitter at (100, 100, 40, 20) gives destination X 100 to 139 and Y 120 to 139.
            Rectangle Position = new Rectangle(EmitterPosition.X + EmitterPosition.Width, EmitterPosition.Y + EmitterPosition.Height, 64, 64);
            EmitterCenter = new Rectangle(EmitterPosition.X, EmitterPosition.Y, sizeConst, sizeConst);
            TotalElapsed += elapsed;
            if (TotalElapsed > ParticleAnimTime)
            {
                if (TotalElapsed > ParticleAnimTime && isEmitting)
                {
                    if (CurrentParticleCount < MaxParticle)
                    {
                        // Alpha starts at 0. On the first Update, the byte subtraction wraps in
                        // the default unchecked context, so with Speed 3 it becomes 253, and the
                        // particle then fades from there.
                        ParticleCollection.Add(new Particle(this, rand.Next(MinLife, MaxLife), rand.Next(1, MaxDegrade), new Color(ColorList[rand.Next(1, 5)], rand.Next(255)), 0, EmitterCenter, new Rectangle(rand.Next(EmitterPosition.X, Position.X), rand.Next(Position.Y, Position.Y + EmitterPosition.Height), 1, 1), rand.Next(1, 5)));
                    }
                }
                Rotation += .1f;
                TotalElapsed = 0.0f;
            }

            try
            {
                foreach (Particle p in ParticleCollection.ToArray())
                {
                    // Each axis moves Speed pixels toward the destination. If the distance is not
                    // a multiple of Speed, the particle steps back and forth across it; for
                    // example, with Speed 3 and a gap of 4, it moves to 1, then -2, then 1.
                    if (p.position.X < p.destination.X)
                    {
                        p.position.X += p.Speed;
                    }
                    if (p.position.X > p.destination.X)
                    {
                        p.position.X -= p.Speed;
                    }
                    if (p.position.Y < p.destination.Y)
                    {
                        p.position.Y += p.Speed;
                    }
                    if (p.position.Y > p.destination.Y)
                    {
                        p.position.Y -= p.Speed;
                    }
                    p.Alpha -= (byte)p.Speed;
                    p.Life -= p.Degrade;
                    // With the default life of 50, a Degrade of 1 removes the particle after 51
                    // updates, and a Degrade of 4 removes it after 13.
                    if (p.Life < 0 || p.Alpha <= 1)
                    {
                        // The loop runs over a copy, so the remaining particles still move this
                        // frame.
                        ParticleCollection.Remove(p);
                        CurrentParticleCount--;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
