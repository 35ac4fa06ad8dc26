using System.Linq;
using Microsoft.Xna.Framework;
using Marble_Puzzle.Stubs;
using Xunit;

namespace MarblePuzzle.Tests
{
    /// <summary>
    /// The board's rules that the game rests on. The jumps themselves are checked by Player.Jump in
    /// every board the game tests play, the end of the game by the test of game over.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void OnlyAMarbleThatCanJumpIntoTheEmptyHoleIsPickedAndThatHoleLightsUp()
        {
            // With hole 3 empty on level 1, only these marbles can jump into it.
            int[] canJump = { 0, 5, 10, 12 };

            using (Player player = new Player())
            {
                foreach (int hole in Enumerable.Range(0, 15).Where(hole => hole != 3))
                {
                    player.Pick(hole);

                    Assert.True(canJump.Contains(hole) == player.Board.IsMarbleSelected, "marble " + hole);
                    Assert.True(canJump.Contains(hole) == player.IsHighlighted(3), "hole 3, marble " + hole);

                    if (player.Board.IsMarbleSelected)
                        player.Press(PadButton.B);
                    player.WaitToPick();
                }
            }
        }
    }
}
