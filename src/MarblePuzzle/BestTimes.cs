using System;

namespace Marble_Puzzle
{
    /// <summary>
    /// Holds one best-time entry. Time is only the display text; Milliseconds is the numeric value
    /// used for sorting, and nothing here keeps the two in step.
    /// </summary>
    class BestTimes
    {
        private string gamerTag;
        private string bestTime;
        private int milliseconds;

        /// <summary>
        /// The constructor for BestTimes object.
        /// </summary>
        /// <param name="name">The gamer name.</param>
        /// <param name="time">String representation of time.</param>
        /// <param name="millisecondTime">Milliseconds for sorting.</param>
        public BestTimes(String name, String time, int millisecondTime)
        {
            gamerTag = name;
            bestTime = time;
            milliseconds = millisecondTime;
        }

        /// <summary>
        /// Gets or sets the player's gamertag.
        /// </summary>
        public String Name
        {
            get { return gamerTag; }
            set { gamerTag = value; }
        }
        public String Time
        {
            get { return bestTime; }
            set { bestTime = value; }
        }
        public int Milliseconds
        {
            get { return milliseconds; }
            set { milliseconds = value; }
        }
    }
}
