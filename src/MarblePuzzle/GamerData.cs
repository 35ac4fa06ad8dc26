/*
 * Holds one player's saved progress under a gamertag: three level counters, a best time and a best
 * leave time each stored as display text with a millisecond count, a most-marbles count, favorite
 * table and song numbers, thirteen found flags in three groups, and three per-group totals. The
 * constructor builds a fresh profile, and each property reads or writes one field directly.
 * Nothing here keeps the flags and totals, or the strings and milliseconds, in step, so code that
 * changes one half of a pair has to change the other.
 */
using System;

namespace Marble_Puzzle
{
    /// <summary>
    /// A plain mutable record: it has no logic beyond storing fields, and no equality or
    /// persistence code of its own.
    /// </summary>
    class GamerData
    {
        private string gamerTag;
        /// <summary>
        /// The three level counters start at 1 in the constructor, not 0, so a new profile begins
        /// on level 1 of each.
        /// </summary>
        private int mainGameLevel;
        private int returnHomeLevel;
        private int findSolutionLevel;
        /// <summary>
        /// Best time is kept twice, as text here and as a millisecond count in the next field, the
        /// same pairing BestTimes uses; the integer is the one to compare.
        /// </summary>
        private string bestTime;
        private int milliseconds;
        private int mostMarbles;
        /// <summary>
        /// The leave time follows the same text plus milliseconds pattern as the best time.
        /// </summary>
        private string bestLeaveTime;
        private int leaveMilliseconds;
        /// <summary>
        /// Favorite table and song are stored as numbers and start at 0.
        /// </summary>
        private int favoriteTable;
        private int favoriteSong;
        /// <summary>
        /// Thirteen flags in three groups, sized five, four and four; each starts false and changes
        /// only through its own property.
        /// </summary>
        private bool foundOneOne;
        private bool foundOneTwo;
        private bool foundOneThree;
        private bool foundOneFour;
        private bool foundOneFive;
        private bool foundTwoOne;
        private bool foundTwoTwo;
        private bool foundTwoThree;
        private bool foundTwoFour;
        private bool foundThreeOne;
        private bool foundThreeTwo;
        private bool foundThreeThree;
        private bool foundThreeFour;
        /// <summary>
        /// Per-group totals start at 0. No code here derives them from the flags, so a total can
        /// differ from the number of true flags in its group.
        /// </summary>
        private int totalFoundOne;
        private int totalFoundTwo;
        private int totalFoundThree;

        /// <summary>
        /// The constructor for GamerData.
        /// </summary>
        /// <param name="name">The player's gamertag.</param>
        public GamerData(string name)
        {
            // The name is stored as given; no null or empty check is made.
            this.gamerTag = name;
            this.mainGameLevel = 1;
            this.returnHomeLevel = 1;
            this.findSolutionLevel = 1;
            // Both time strings start as "0.0" and their millisecond counts as 0, so each pair
            // agrees from the start.
            this.bestTime = "0.0";
            this.milliseconds = 0;
            this.mostMarbles = 0;
            this.bestLeaveTime = "0.0";
            this.leaveMilliseconds = 0;
            this.favoriteTable = 0;
            this.favoriteSong = 0;
            this.foundOneOne = false;
            this.foundOneTwo = false;
            this.foundOneThree = false;
            this.foundOneFour = false;
            this.foundOneFive = false;
            this.foundTwoOne = false;
            this.foundTwoTwo = false;
            this.foundTwoThree = false;
            this.foundTwoFour = false;
            this.foundThreeOne = false;
            this.foundThreeTwo = false;
            this.foundThreeThree = false;
            this.foundThreeFour = false;
            this.totalFoundOne = 0;
            this.totalFoundTwo = 0;
            this.totalFoundThree = 0;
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
        /// Level setters store any int as given, with no check against 1 or an upper bound.
        /// </summary>
        public int MainLevel
        {
            get { return mainGameLevel; }
            set { mainGameLevel = value; }
        }
        public int HomeLevel
        {
            get { return returnHomeLevel; }
            set { returnHomeLevel = value; }
        }
        public int SolutionLevel
        {
            get { return findSolutionLevel; }
            set { findSolutionLevel = value; }
        }
        public string BestTime
        {
            get { return bestTime; }
            set { bestTime = value; }
        }
        public int Milliseconds
        {
            get { return milliseconds; }
            set { milliseconds = value; }
        }
        public int MostMarbles
        {
            get { return mostMarbles; }
            set { mostMarbles = value; }
        }
        public string BestLeaveTime
        {
            get { return bestLeaveTime; }
            set { bestLeaveTime = value; }
        }
        public int LeaveMilliseconds
        {
            get { return leaveMilliseconds; }
            set { leaveMilliseconds = value; }
        }
        public int FavoriteTable
        {
            get { return favoriteTable; }
            set { favoriteTable = value; }
        }
        /// <summary>
        /// FavoriteMusic reads and writes the favoriteSong field, even though the two names differ.
        /// </summary>
        public int FavoriteMusic
        {
            get { return favoriteSong; }
            set { favoriteSong = value; }
        }
        public bool FoundOneOne
        {
            get { return foundOneOne; }
            set { foundOneOne = value; }
        }
        public bool FoundOneTwo
        {
            get { return foundOneTwo; }
            set { foundOneTwo = value; }
        }
        public bool FoundOneThree
        {
            get { return foundOneThree; }
            set { foundOneThree = value; }
        }
        public bool FoundOneFour
        {
            get { return foundOneFour; }
            set { foundOneFour = value; }
        }
        public bool FoundOneFive
        {
            get { return foundOneFive; }
            set { foundOneFive = value; }
        }
        public bool FoundTwoOne
        {
            get { return foundTwoOne; }
            set { foundTwoOne = value; }
        }
        public bool FoundTwoTwo
        {
            get { return foundTwoTwo; }
            set { foundTwoTwo = value; }
        }
        public bool FoundTwoThree
        {
            get { return foundTwoThree; }
            set { foundTwoThree = value; }
        }
        public bool FoundTwoFour
        {
            get { return foundTwoFour; }
            set { foundTwoFour = value; }
        }
        public bool FoundThreeOne
        {
            get { return foundThreeOne; }
            set { foundThreeOne = value; }
        }
        public bool FoundThreeTwo
        {
            get { return foundThreeTwo; }
            set { foundThreeTwo = value; }
        }
        public bool FoundThreeThree
        {
            get { return foundThreeThree; }
            set { foundThreeThree = value; }
        }
        public bool FoundThreeFour
        {
            get { return foundThreeFour; }
            set { foundThreeFour = value; }
        }
        /// <summary>
        /// Total setters take any int, including negatives, with no clamping.
        /// </summary>
        public int TotalFoundOne
        {
            get { return totalFoundOne; }
            set { totalFoundOne = value; }
        }
        public int TotalFoundTwo
        {
            get { return totalFoundTwo; }
            set { totalFoundTwo = value; }
        }
        public int TotalFoundThree
        {
            get { return totalFoundThree; }
            set { totalFoundThree = value; }
        }
    }
}
