using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Marble_Puzzle;
using Marble_Puzzle.Stubs;
using Xunit;
using Game = Marble_Puzzle.Game;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MarblePuzzle.Tests
{
    /// <summary>
    /// Plays the real game as a person would: the stand-in pad plugged in, one frame at a time.
    /// </summary>
    sealed class Player : IDisposable
    {
        //Frames past the board's 500 ms delay before a marble can be picked
        const int PICK_DELAY_FRAMES = 35;

        public readonly Game Game;

        public Player()
        {
            // As in the startup hook, the pad goes in before the Game is built.
            VirtualGamePad.PlugIn();

            //MonoGame shuts OpenAL down with a disposed Game and brings it up again for none after it
            typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController")
                .GetMethod("EnsureInitialized").Invoke(null, null);

            Game = new Game();
            // Every test starts at the point where a marble can be picked.
            WaitToPick();
        }

        public SpriteManager Board
        {
            // Single throws unless the game has exactly one SpriteManager.
            get { return Game.Components.OfType<SpriteManager>().Single(); }
        }

        public string Title
        {
            get { return Game.Window.Title; }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        public void WaitToPick()
        {
            Frames(PICK_DELAY_FRAMES);
        }

        public void Press(PadButton button)
        {
            VirtualGamePad.Press(button);
            // Held for two frames, then released for one, so the next Press is seen as a new press
            // rather than the same one held.
            Frames(2);
            VirtualGamePad.Release(button);
            Frames(1);
        }

        /// <summary>
        /// Steers the crosshair onto a hole with the left stick.
        /// </summary>
        public void SteerTo(int hole)
        {
            for (int frame = 0; frame < 300; frame++)
            {
                Vector2 distance = HolePosition(hole) - Crosshair;
                // Within 8 pixels counts as there; this keeps the crosshair from swinging back and
                // forth across the hole.
                float x = Math.Abs(distance.X) < 8 ? 0 : Math.Sign(distance.X);
                // Negated: stick Y is up, screen Y is down.
                float y = Math.Abs(distance.Y) < 8 ? 0 : -Math.Sign(distance.Y);

                // Holding (0, 0) before returning lets go of the stick, so the crosshair stays on
                // the hole.
                VirtualGamePad.HoldStick(x, y);
                if (x == 0 & y == 0)
                    return;
                Frames(1);
            }
            throw new InvalidOperationException("the crosshair did not reach hole " + hole);
        }

        public void Pick(int hole)
        {
            SteerTo(hole);
            Press(PadButton.A);
        }

        /// <summary>
        /// Jumps the marble in one hole over its neighbour to another, checking the board after it:
        /// the neighbour taken off, no marble left marked red or green, no hole lit, and the game going on.
        /// </summary>
        public void Jump(int from, int to, bool last = false)
        {
            // The jumped hole lies at the midpoint of the two positions; First throws if the holes
            // are not two apart in a line.
            int over = Enumerable.Range(0, 15)
                .First(hole => HolePosition(hole) == (HolePosition(from) + HolePosition(to)) / 2);
            // Marbles builds a new array on each read, so changing expected leaves the board
            // untouched.
            bool[] expected = Marbles;
            expected[from] = false;
            expected[over] = false;
            expected[to] = true;

            Pick(from);
            Pick(to);
            // Waiting lets the next jump's first A count.
            WaitToPick();

            Assert.Equal(expected, Marbles);
            for (int hole = 0; hole < 15; hole++)
            {
                if (expected[hole])
                    Assert.Equal(Color.Blue, ColourAt(HoleCentre(hole)));
                Assert.False(IsHighlighted(hole), "hole " + hole + " still lit");
            }
            // The last jump may end the game, so its title is not checked.
            if (!last)
                Assert.DoesNotContain("Game over", Title);
        }

        /// <summary>
        /// Plays a whole board through its jumps.
        /// </summary>
        public void Play(int[,] jumps)
        {
            for (int i = 0; i < jumps.GetLength(0); i++)
                Jump(jumps[i, 0], jumps[i, 1], i == jumps.GetLength(0) - 1);
        }

        /// <summary>
        /// How many clicks are sounding now.
        /// </summary>
        public int ClicksPlaying
        {
            get
            {
                // Reads a non-public static field of MonoGame's audio assembly; renaming that
                // field breaks this.
                return ((ICollection)typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool")
                    .GetField("_playingInstances", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Count;
            }
        }

        public Vector2 Crosshair
        {
            get { return (Vector2)Get(Get(Board, "player"), "position"); }
        }

        /// <summary>
        /// Which marbles stand, by hole.
        /// </summary>
        public bool[] Marbles
        {
            // The index in marbleList is taken as the hole number, the same as in holeList.
            get { return Sprites("marbleList").Select(marble => (bool)Get(marble, "IsEnabled")).ToArray(); }
        }

        public Vector2 HolePosition(int hole)
        {
            return (Vector2)Get(Sprites("holeList")[hole], "GetPosition");
        }

        public Vector2 HoleCentre(int hole)
        {
            // Half of the hole's 36 pixels.
            return HolePosition(hole) + new Vector2(18, 18);
        }

        /// <summary>
        /// Whether the ring that marks a hole to jump to is drawn round a hole.
        /// </summary>
        public bool IsHighlighted(int hole)
        {
            // 22 pixels right of the centre lies past the hole's 18-pixel half width, on the ring.
            return ColourAt(HoleCentre(hole) + new Vector2(22, 0)) == Color.Yellow;
        }

        /// <summary>
        /// The colour drawn at a point of the window in the last frame.
        /// </summary>
        public Color ColourAt(Vector2 point)
        {
            Color[] pixel = new Color[1];
            // The point is truncated to whole pixels.
            Game.GraphicsDevice.GetBackBufferData(new Rectangle((int)point.X, (int)point.Y, 1, 1), pixel, 0, 1);
            return pixel[0];
        }

        object[] Sprites(string list)
        {
            return ((IEnumerable)Get(Board, list)).Cast<object>().ToArray();
        }

        static object Get(object owner, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = owner.GetType().GetField(name, flags);
            // Fields are tried before properties; if neither exists, GetProperty gives null and
            // the call throws.
            return field != null ? field.GetValue(owner) : owner.GetType().GetProperty(name, flags).GetValue(owner);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
