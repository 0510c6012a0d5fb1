/*
 * Base for game objects: a position rectangle, texture, id string, tint and two blur values, with
 * empty virtual Update and Render that subclasses override to take part in the frame loop.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;

namespace Object
{
    public class iObjects
    {
        public Rectangle position;
        public Texture2D myTexture;
        public string id = "placeholder";
        public Color Coloration = Color.Red;
        public double blur = 0;
        public double blur2 = 0;
        public virtual void Update(Game1 g){}
        public virtual void Render(Game1 g) { }
    }
}
