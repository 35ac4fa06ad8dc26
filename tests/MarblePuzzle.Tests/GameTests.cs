/*
 * Drives the real Game through a Player and the virtual pad, one frame at a time, and checks what
 * a player would see: the window title, which marbles stand, the crosshair position, pixel colours
 * read back from the last frame, and clicks playing. Each test builds its own Player in a using
 * block, so its Game is disposed before the next test starts. Solutions feeds Player.Play, and
 * pressing Start after each board moves the game to the next level.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Marble_Puzzle.Stubs;
using Xunit;

namespace MarblePuzzle.Tests
{
    /// <summary>
    /// One test for each thing the game does, played through the real Game with the stand-in pad.
    /// </summary>
    public class GameTests
    {
        //Jumps that leave one marble, for the boards of levels 1 to 4 (holes 3, 0, 1 and 4 empty);
        //with the dead end below they take 33 of the board's 36 jumps, 10 of them as the only jump left
        static readonly int[][,] Solutions =
        {
            new int[,] { { 0, 3 }, { 6, 1 }, { 12, 3 }, { 1, 6 }, { 10, 12 }, { 13, 11 }, { 5, 12 },
                         { 12, 10 }, { 14, 5 }, { 2, 9 }, { 10, 3 }, { 3, 5 }, { 5, 14 } },
            new int[,] { { 5, 0 }, { 7, 2 }, { 13, 4 }, { 1, 8 }, { 6, 1 }, { 11, 13 }, { 14, 5 },
                         { 2, 9 }, { 9, 7 }, { 0, 3 }, { 3, 12 }, { 13, 11 }, { 10, 12 } },
            new int[,] { { 6, 1 }, { 0, 3 }, { 8, 1 }, { 1, 6 }, { 11, 4 }, { 2, 7 }, { 6, 8 },
                         { 9, 2 }, { 13, 11 }, { 10, 12 }, { 12, 5 }, { 2, 9 }, { 14, 5 } },
            new int[,] { { 11, 4 }, { 9, 7 }, { 2, 9 }, { 3, 5 }, { 9, 2 }, { 10, 3 }, { 1, 6 },
                         { 6, 8 }, { 13, 11 }, { 0, 5 }, { 5, 12 }, { 11, 13 }, { 14, 12 } },
        };

        /// <summary>
        /// Gives 15 flags that are true except at the given hole; a hole outside 0 to 14, such as
        /// -1, gives a full board.
        /// </summary>
        static bool[] BoardWithout(int hole)
        {
            return Enumerable.Range(0, 15).Select(i => i != hole).ToArray();
        }

        [Fact]
        public void StartShowsLevelOneWithHoleThreeEmpty()
        {
            using (Player player = new Player())
            {
                Assert.Equal("Marble Puzzle - Level 1", player.Title);
                Assert.Equal(BoardWithout(3), player.Marbles);
                // The crosshair starts at the middle of the 1280x720 window.
                Assert.Equal(new Vector2(640, 360), player.Crosshair);

                //Drawn: the empty hole grey, the marbles blue
                Assert.Equal(Color.Blue, player.ColourAt(player.HoleCentre(0)));
                Color hole = player.ColourAt(player.HoleCentre(3));
                // Equal red, green and blue above 100 means a light grey, which tells the empty
                // hole apart from the black background and the blue marbles.
                Assert.True(hole.R == hole.G & hole.G == hole.B & hole.R > 100, "hole 3 is drawn " + hole);
            }
        }

        [Fact]
        public void StickSteersTheCrosshairUpToTheWindowsEdges()
        {
            using (Player player = new Player())
            {
                VirtualGamePad.HoldStick(-1, 1);
                // Sixty frames of full stick towards the top left are enough to reach the corner,
                // and the position stops at zero rather than going negative.
                player.Frames(60);
                Assert.Equal(Vector2.Zero, player.Crosshair);

                VirtualGamePad.HoldStick(1, -1);
                player.Frames(120);
                // The bottom-right limit is the window size less 36 on each axis, so the crosshair
                // stops 36 pixels short of those edges.
                Assert.Equal(new Vector2(1280 - 36, 720 - 36), player.Crosshair);
            }
        }

        [Fact]
        public void APicksAMarbleThatCanJumpAndBCancelsIt()
        {
            using (Player player = new Player())
            {
                player.Pick(5);
                Assert.True(player.Board.IsMarbleSelected);

                player.Press(PadButton.B);
                Assert.False(player.Board.IsMarbleSelected);

                //A held on a marble that can't jump clicks once
                player.WaitToPick();
                player.SteerTo(4);
                VirtualGamePad.Press(PadButton.A);
                // Takes the highest count of clicks sounding over ten frames with A held; exactly
                // 1 shows that holding A doesn't repeat the click.
                int clicks = 0;
                for (int frame = 0; frame < 10; frame++)
                {
                    player.Frames(1);
                    clicks = Math.Max(clicks, player.ClicksPlaying);
                }
                VirtualGamePad.Release(PadButton.A);
                Assert.Equal(1, clicks);
                Assert.False(player.Board.IsMarbleSelected);
            }
        }

        [Fact]
        public void AOnTheHighlightedHoleJumpsThePickedMarble()
        {
            using (Player player = new Player())
            {
                player.Jump(5, 3);

                // Jumping 5 into 3 takes off marble 4, the one between them, so holes 4 and 5
                // empty and hole 3 fills.
                Assert.Equal(new[] { true, true, true, true, false, false, true, true, true, true, true, true, true, true, true },
                    player.Marbles);
                Assert.False(player.Board.IsMarbleSelected);
            }
        }

        [Fact]
        public void GameOverThenStartBringsTheNextLevelOrTheSameOne()
        {
            using (Player player = new Player())
            {
                player.Play(Solutions[0]);
                // The last jump of Solutions[0] lands in hole 14, which the title names.
                Assert.Equal("Marble Puzzle - Level 1 - Game over: 1 marble left, in hole 14 - press Start", player.Title);

                player.Press(PadButton.Start);
                player.WaitToPick();
                Assert.Equal("Marble Puzzle - Level 2", player.Title);
                Assert.Equal(BoardWithout(0), player.Marbles);

                //A dead end: seven marbles left and none can jump
                player.Play(new int[,] { { 3, 0 }, { 5, 3 }, { 14, 5 }, { 7, 9 }, { 12, 14 }, { 10, 12 }, { 3, 10 } });
                Assert.Equal("Marble Puzzle - Level 2 - Game over: 7 marbles left - press Start", player.Title);

                // Start with more than one marble left keeps level 2, and the board comes back
                // with hole 0 empty.
                player.Press(PadButton.Start);
                player.WaitToPick();
                Assert.Equal("Marble Puzzle - Level 2", player.Title);
                Assert.Equal(BoardWithout(0), player.Marbles);
            }
        }

        [Fact]
        public void LevelFiveStartsFullAndAMarbleIsTakenOffFirst()
        {
            using (Player player = new Player())
            {
                foreach (int[,] solution in Solutions)
                {
                    // Each solution clears one of levels 1 to 4, so after four boards the game
                    // reaches level 5.
                    player.Play(solution);
                    player.Press(PadButton.Start);
                    player.WaitToPick();
                }
                Assert.Equal("Marble Puzzle - Level 5", player.Title);
                Assert.Equal(BoardWithout(-1), player.Marbles);
                Assert.False(player.Board.IsMarbleRemoved);

                // On the full board the first A takes marble 12 off instead of selecting it.
                player.Pick(12);
                Assert.Equal(BoardWithout(12), player.Marbles);
                Assert.True(player.Board.IsMarbleRemoved);
            }
        }

        [Fact]
        public void BackQuits()
        {
            using (Player player = new Player())
            {
                bool exiting = false;
                // Exit raises Exiting, so the flag shows that Back reached Exit.
                player.Game.Exiting += (sender, args) => exiting = true;

                player.Press(PadButton.Back);

                Assert.True(exiting);
            }
        }
    }
}
