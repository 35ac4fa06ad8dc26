using System;

namespace Marble_Puzzle
{
    /// <summary>
    /// Pairs a gamertag with a completion percentage.
    /// </summary>
    class PercentComplete
    {
        private string gamerTag;
        private int percentComplete;

        /// <summary>
        /// Constructor for the PercentComplete object.
        /// </summary>
        /// <param name="name">The player's gamertag.</param>
        /// <param name="percent">The percent the player has completed the game.</param>
        public PercentComplete(string name, int percent)
        {
            this.gamerTag = name;
            this.percentComplete = percent;
        }

        /// <summary>
        /// Gets or sets the player's gamertag.
        /// </summary>
        public String Name
        {
            get { return gamerTag; }
            set { gamerTag = value; }
        }

        /// <summary>
        /// Any int is stored. Nothing limits it to 0–100, so the caller must keep the value in
        /// range.
        /// </summary>
        public int Percent
        {
            get { return percentComplete; }
            set { percentComplete = value; }
        }
    }
}
