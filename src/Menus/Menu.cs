/*
 * Menu entries are plain data objects: a shared base holds a screen position, display text, an Id
 * string, an enabled flag, and both bool and int value slots. Each subclass constructor fills the
 * slots it needs and tags the entry with a Type string ("Base", "Toggle" or "Variable").
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;

namespace Menus
{
    public class IMenuItem
    {
        public int x, y;
        public string Text = "Default";
        public string Id = "Def";
        public string Type = " ";
        public string label = " ";
        public bool Enabled = true;
        /// <summary>
        /// A committed value and a temporary value are kept side by side for bool entries; both
        /// start equal when the entry is built.
        /// </summary>
        public bool boolValue, boolTempValue;
        /// <summary>
        /// For variable entries, intValue and intTempValue start at the same value, and intMaxValue
        /// holds the upper bound given to the constructor.
        /// </summary>
        public int intValue, intTempValue, intMaxValue;
    }
    public class MenuItem : IMenuItem
    {
        public MenuItem(int xpos, int ypos, string text, string id, bool enabe)
        {
            x = xpos;
            y = ypos;
            Text = text;
            Id = id;
            Enabled = enabe;
            Type = "Base";
        }
    }
    public class ToggleMenuItem : IMenuItem
    {
        public bool currentvalue, temporaryvalue;
        public ToggleMenuItem(int xpos, int ypos, string text, string id, bool enabe, bool value)
        {
            x = xpos;
            y = ypos;
            // Toggle entries copy the text into label as well as Text, while the other entry kinds
            // keep the default label " ".
            label = text;
            Text = text;
            Id = id;
            Enabled = enabe;
            Type = "Toggle";
            // The committed and temporary bool slots both start at the given value.
            this.boolValue = boolTempValue = value;
        }
    }
    public class VariableMenuItem : IMenuItem
    {
        public int currentvalue, temporaryvalue, maxvalue;
        public VariableMenuItem(int xpos, int ypos, string text, string id, bool enabe, int value, int maxval)
        {
            x = xpos;
            y = ypos;
            Text = text;
            Id = id;
            Enabled = enabe;
            Type = "Variable";
            intValue = intTempValue = value;
            intMaxValue = maxval;
        }
    }
}
