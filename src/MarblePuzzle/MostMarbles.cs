/*
 * Pairs a gamertag with a marble count. Both values are set in the constructor and can be changed
 * later through their properties.
 */
using System;

namespace Marble_Puzzle
{
    class MostMarbles
    {
        private string gamerTag;
        private int marbleCount;

        public MostMarbles(string name, int count)
        {
            this.gamerTag = name;
            this.marbleCount = count;
        }

        public String Name
        {
            get { return gamerTag; }
            set { gamerTag = value; }
        }
        public int Count
        {
            get { return marbleCount; }
            set { marbleCount = value; }
        }
    }
}
