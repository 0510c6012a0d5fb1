/*
 * Loads the level table from an XML file named leveldata.dat in the working directory and stores
 * it in the static Level.data field. Each Level entry holds one level's enemy counts, which enemy
 * kinds spawn, and its boss or bonus settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Data
{
    [Serializable]
    public class LevelData
    {
        public List<Level> levelList = new List<Level>();


        public LevelData()
        {
        }

        public static void Init()
        {
            FileStream writer;
            writer = File.Open("leveldata.dat", FileMode.Open, FileAccess.Read);
            try
            {
                writer.Position = 0;
                XmlSerializer x = new XmlSerializer(typeof(LevelData));
                // Replaces Level.data wholesale; a malformed file makes Deserialize throw, and the
                // finally block still closes the stream.
                Level.data = (LevelData)x.Deserialize(writer);
            }
            finally
            {
                writer.Close();
            }
        }

    }
    [Serializable]
    public class Level
    {
        public int numOfEnemies = 4;
        public int onScreenEnemies = 2;
        public static LevelData data;
        public bool spawnCyberZombies;
        public bool spawnJumpSquid;
        public bool spawnSkellotron;
        public bool hasFireballs;
        public bool isBossLevel;
        public bool isBonusLevel;
        public int bgToUse;
        public int bossLife;
        public int bonusRoundTime;
    }
}
