/*
 * Shared per-player score and lives arrays, indexed by player slot.
 */
using System.Xml.Serialization;

namespace GameData
{
    public static class PlayerStats
    {
        public static int[] score = new int[4];
        public static int[] Lives = new int[4];
    }
}
