/*
 * Runs a triangular board of fifteen positions on which a marble jumps over a neighbouring marble
 * into an empty position, and the jumped marble leaves the board. holeList and marbleList are
 * filled in the same order, so one index names the same board position in both lists; a marble's
 * IsEnabled means the position is occupied, and a hole's IsEnabled means it is currently offered
 * as a landing spot. Update drives a state machine held in selectedMarble: DrawLevel builds the
 * marbles, RemoveMarble takes out a first marble on a full board, Unselected waits for the player
 * to pick a marble that can jump, and one state per position waits for a landing hole or a cancel.
 * A gamepad-driven crosshair picks marbles and holes through rectangle overlap plus the A button,
 * and lastButtonClick keeps picks at least half a second apart. Every 100 ms the board is scanned
 * for a single survivor or for a board with no jump left, and the result is handed to the host
 * game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;


namespace Marble_Puzzle
{
    /// <summary>
    /// Each frame the host game updates and draws this component. It reads the level, the
    /// controlling gamepad, the sound effect and the scale from the host, cast to
    /// Marble_Puzzle.Game at every use, and writes the marble count, the index of the last marble
    /// and the game-over flag back to it; the cast throws if the component is attached to any other
    /// Game type.
    /// </summary>
    public class SpriteManager : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region Local Variables

        //Constants
        const int HOLE_SIZE = 36;
        /// <summary>
        /// Marble frame edge in pixels before scaling, larger than the 36-pixel hole. Both sizes
        /// are multiplied by scale and rounded, so at scale 1.5 a marble frame is 72 and a hole
        /// frame 54, and each sprite is then offset by half its own frame so both centre on the
        /// same board point.
        /// </summary>
        const int MARBLE_SIZE = 48;
        /// <summary>
        /// Number of milliseconds lastButtonClick must exceed before RemoveMarble or Unselected
        /// will read A presses on marbles. ChangeState zeroes the counter after each completed jump
        /// or cancel, so the A press that ends one move cannot also pick the marble that just
        /// landed until more than half a second has passed.
        /// </summary>
        const int BUTTON_TIME_DELAY = 500;
        /// <summary>
        /// Interval in milliseconds between end-of-game scans; Update subtracts it instead of
        /// zeroing the counter, so time left over from one interval carries into the next.
        /// </summary>
        const int END_GAME_DELAY = 100;

        //Initial activeController and selectMarble state
        PlayerIndex activeController;

        /// <summary>
        /// Starting in DrawLevel makes the first Update build the marbles for the host's level. No
        /// code in this class sets DrawLevel again, so within this class the board is built once
        /// per component instance.
        /// </summary>
        MarbleState selectedMarble = MarbleState.DrawLevel;

        //Local active game variables     
        SpriteBatch spriteBatch;
        /// <summary>
        /// Fifteen hole sprites added by LoadHoles in board order, row by row from the apex (index
        /// 0) to the bottom row (indices 10 to 14). Draw renders every hole; IsEnabled marks a hole
        /// that is currently offered as a landing spot, which Draw highlights and the
        /// selected-marble states accept.
        /// </summary>
        List<Sprite> holeList = new List<Sprite>();
        /// <summary>
        /// Marble sprites added by LoadMarbles in the same index order as holeList. IsEnabled means
        /// the position holds a marble; only enabled marbles are drawn, counted by CheckForEndGame,
        /// or allowed to move or be jumped by the move tests.
        /// </summary>
        List<Sprite> marbleList = new List<Sprite>();

        /// <summary>
        /// Resolution multiple read from the host once in Initialize; it scales every frame size,
        /// every board offset from the window centre and the size and offset of the hole highlight.
        /// </summary>
        float scale;

        /// <summary>
        /// Crosshair steered by activeController; every pick in Update compares its
        /// CollisionRectangle with a marble's or a hole's, and AdjustSpeed changes its speed near
        /// marbles.
        /// </summary>
        UserControlledSprite player;

        /// <summary>
        /// Effect played on picks, cancels and completed jumps; it stays null until the DrawLevel
        /// state copies it from the host, which happens before any state that plays it.
        /// </summary>
        SoundEffect sound;

        /// <summary>
        /// True while the A press that last played the pick sound may still be held down;
        /// Unselected clears it once A is seen released, so sweeping a held A across several
        /// marbles plays the sound only once.
        /// </summary>
        bool soundLock = false;
        /// <summary>
        /// Milliseconds accumulated in RemoveMarble and Unselected since ChangeState last zeroed
        /// it; marble picks are ignored until it exceeds BUTTON_TIME_DELAY. It is not zeroed when
        /// RemoveMarble hands over to Unselected.
        /// </summary>
        int lastButtonClick = 0;

        /// <summary>
        /// Milliseconds since the last end-of-game scan, minus every whole END_GAME_DELAY interval
        /// already used.
        /// </summary>
        int lastEndGameCheck = 0;

        //Textures
        Texture2D holeTexture;
        /// <summary>
        /// Default marble look; ResetMarble puts it back after a move or a cancel.
        /// </summary>
        Texture2D mainMarbleTexture;
        /// <summary>
        /// Look that JumpMarble gives to each marble the selected marble could jump over.
        /// </summary>
        Texture2D jumpMarbleTexture;
        /// <summary>
        /// Look that ChosenMarble gives to the marble picked to move.
        /// </summary>
        Texture2D selectedMarbleTexture;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new game
        /// </summary>
        /// <param name="game"></param>
        public SpriteManager(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Initializes a new game.  Waits on initial value from game class
        /// </summary>
        public override void Initialize()
        {
            //Get initial multiple based on resolution
            scale = ((Marble_Puzzle.Game)Game).GetScale;

            // scale has to be set before base.Initialize, because DrawableGameComponent.Initialize
            // calls LoadContent and LoadHoles already positions and sizes the holes with it; a
            // scale of 0 would give every hole a zero frame at the window centre.
            base.Initialize();
        }

        #endregion

        #region Draw/Update Gameplay Methods

        /// <summary>
        /// Load game sprite content and create Sprite Objects
        /// </summary>
        protected override void LoadContent()
        {
            // Created here because the graphics device is ready by LoadContent; Draw uses this
            // single batch for highlights, holes, marbles and the crosshair.
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);

            //Load background textures (sprite id 0-14)
            holeTexture = Game.Content.Load<Texture2D>("sprites/marblehole");

            //Load moving player sprites
            mainMarbleTexture = Game.Content.Load<Texture2D>("sprites/bluemarble");
            jumpMarbleTexture = Game.Content.Load<Texture2D>("sprites/redmarble");
            selectedMarbleTexture = Game.Content.Load<Texture2D>("sprites/greenmarble");

            //Create player with framesize of 36
            player = new UserControlledSprite(Game.Content.Load<Texture2D>("sprites/crosshair"),
                                                new Vector2(Game.Window.ClientBounds.Width / 2,
                                                              Game.Window.ClientBounds.Height / 2),
                                                              new Point(HOLE_SIZE, HOLE_SIZE),
                                                              0,
                                                              new Vector2(10, 10),
                                                              scale);

            //Add holes to board, right now it is hardcoded to display regardless of level
            LoadHoles();

            // When LoadContent returns, holeList holds all fifteen holes but marbleList is still
            // empty; the marbles are added on the first Update in the DrawLevel state, which is
            // where the level number is read from the host.
            base.LoadContent();
        }

        /// <summary>
        /// Constantly updates game
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            /* Binary change boolean method to check if an end game occurs - every 100ms */
            lastEndGameCheck += gameTime.ElapsedGameTime.Milliseconds;

            // Example with 16 ms frames: the counter reaches 112 on the seventh frame, the board
            // is scanned and 12 ms carry over, so scans stay close to one per 100 ms whatever the
            // frame rate.
            if (lastEndGameCheck >= END_GAME_DELAY)
            {
                // The scan runs before the state machine, so it sees the board exactly as the
                // previous frame's move left it.
                CheckForEndGame();

                lastEndGameCheck -= END_GAME_DELAY;
            }

            // Only the DrawLevel state reads this.
            int level;
            

            //human player states

            switch (selectedMarble)
            {
                #region remove a marble state

                // Reached from the field's starting value; it copies the host's level, controller
                // and sound, builds the marbles and sets the next state before the frame ends, so
                // the board appears on the following Draw.
                case MarbleState.DrawLevel:

                    /* This state is hit when a new level is selected */

                    level = ((Marble_Puzzle.Game)Game).GetLevel;

                    // Copied once; a later change to the host's controlling player is not seen by
                    // this component.
                    activeController = ((Marble_Puzzle.Game)Game).GetControllingPlayer;

                    // Hands the same controller to the crosshair, so it moves with the pad whose A
                    // and B buttons this class reads.
                    player.SetController = activeController;

                    // Every later state calls sound.Play, so this copy must happen before any of
                    // them runs.
                    sound = ((Marble_Puzzle.Game)Game).GetSound;

                    /* Create new boards for levels 1-4 */

                    if (level > 0 & level < 5)
                    {
                        // Levels 1 to 4 each build one marble disabled (level 1 position 3, level
                        // 2 position 0, level 3 position 1, level 4 position 4), so the board
                        // opens with a gap and the host is told 14 marbles.
                        LoadMarbles(level);
                        // RemoveMarble is skipped because the gap already exists.
                        selectedMarble = MarbleState.Unselected;
                        ((Marble_Puzzle.Game)Game).SetMarbleCount = 14;
                    }
                    
                    else
                    {
                        // Any other level number, including 0 and values above 4, builds all
                        // fifteen marbles enabled.
                        LoadMarbles(level);
                        // A full board offers no jump, so the player must first take one marble
                        // out in RemoveMarble.
                        selectedMarble = MarbleState.RemoveMarble;
                        ((Marble_Puzzle.Game)Game).SetMarbleCount = 15;
                    }
                    
                    break;

                // Waits for the half-second delay, then removes the marble under the crosshair
                // when A is pressed; the host is told 14 marbles and play moves to Unselected.
                case MarbleState.RemoveMarble:

                    /* This state is hit at start of new level */
                    lastButtonClick += gameTime.ElapsedGameTime.Milliseconds;

                    // lastButtonClick starts at 0 and DrawLevel adds nothing, so input is blocked
                    // for more than half a second after the board appears.
                    if (lastButtonClick > BUTTON_TIME_DELAY)
                    {
                        // Each marble is updated and tested in index order.
                        for (int i = 0; i < marbleList.Count; i++)
                        {
                            Sprite marbleItem = marbleList[i];

                            marbleItem.Update(gameTime, Game.Window.ClientBounds);

                            // Overlap between the crosshair's rectangle and the marble's is what
                            // counts as pointing at it.
                            if (marbleItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                            {
                                // A's state is read directly each frame, so a button that is still
                                // held keeps passing this test.
                                if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed)
                                {
                                    // soundLock is set so that, after the switch to Unselected,
                                    // the same held press does not play the pick sound a second
                                    // time.
                                    sound.Play();
                                    soundLock = true;

                                    // Disabling the marble empties the position; CheckForEndGame
                                    // now counts 14 and starts scanning for moves, which a full
                                    // board of 15 kept it from doing.
                                    marbleList[i].IsEnabled = false;

                                    // lastButtonClick is left above the delay, so Unselected
                                    // accepts picks at once; the emptied position cannot be picked
                                    // because its marble is now disabled.
                                    selectedMarble = MarbleState.Unselected;

                                    ((Marble_Puzzle.Game)Game).SetMarbleCount = 14;
                                }
                            }
                        }
                    }
                    

                    break;

                #endregion

                #region standard choose a marble state

                // Waits for A on a marble that has at least one legal jump, colours that marble
                // and each marble it could jump, enables the matching landing holes and switches
                // to the state named after the mover's index.
                case MarbleState.Unselected:

                    // Once A is seen up, the next press may play the sound again.
                    if (soundLock & GamePad.GetState(activeController).Buttons.A != ButtonState.Pressed)
                    {
                        soundLock = false;
                    }
                    
                    // The counter keeps growing past the delay until ChangeState zeroes it, so
                    // picks stay open once the delay has passed.
                    lastButtonClick += gameTime.ElapsedGameTime.Milliseconds;

                    // Same half-second gate as RemoveMarble; ChangeState restarts it after every
                    // jump and every cancel.
                    if (lastButtonClick > BUTTON_TIME_DELAY)
                    {
                        for (int i = 0; i < marbleList.Count; i++)
                        {
                            Sprite marbleItem = marbleList[i];

                            marbleItem.Update(gameTime, Game.Window.ClientBounds);

                            /* Check for collision between user controlled sprite and each marble */
                            if (marbleItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                            {
                                /* If a marble has been selected disable the other eligable marbles */
                                if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed)
                                {
                                    // Skip sound if user did not release the a button yet
                                    if (!soundLock)
                                    {
                                        // The sound plays for an A press over any marble, even one
                                        // with no legal jump, but only once per press.
                                        sound.Play();
                                        soundLock = true;
                                    }
                                    

                                    /* Check each marble for single jump */
                                    switch (i)
                                    {
                                        // Position 0 is the apex. Every test below needs the mover
                                        // present, the neighbour present and the far position
                                        // empty; from here marble 0 can jump down-left over 1 into
                                        // 3 or down-right over 2 into 5.
                                        case 0:
                                            // Example: with marbles 0 and 1 present and 3 empty,
                                            // marble 0 turns green, marble 1 red, hole 3 is
                                            // highlighted and the state becomes Zero.
                                            if (marbleList[i].IsEnabled & marbleList[1].IsEnabled & !marbleList[3].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(1);
                                                EnableHole(3);

                                                selectedMarble = MarbleState.Zero;
                                            }
                                            // Tested even when the first jump matched, so both
                                            // jumps can be offered together, each with its own red
                                            // marble and highlighted hole.
                                            if (marbleList[i].IsEnabled & marbleList[2].IsEnabled & !marbleList[5].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(2);
                                                EnableHole(5);

                                                selectedMarble = MarbleState.Zero;
                                            }
                                            break;

                                        // Position 1, left of row 1: it can jump down-left over 3
                                        // into 6 or down-right over 4 into 8, and a match moves
                                        // play to state One.
                                        case 1:
                                            if (marbleList[i].IsEnabled & marbleList[3].IsEnabled & !marbleList[6].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(3);
                                                EnableHole(6);

                                                selectedMarble = MarbleState.One;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[4].IsEnabled & !marbleList[8].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(4);
                                                EnableHole(8);

                                                selectedMarble = MarbleState.One;
                                            }
                                            break;

                                        // Position 2, right of row 1: it can jump down-left over 4
                                        // into 7 or down-right over 5 into 9, and a match moves
                                        // play to state Two.
                                        case 2:
                                            if (marbleList[i].IsEnabled & marbleList[4].IsEnabled & !marbleList[7].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(4);
                                                EnableHole(7);

                                                selectedMarble = MarbleState.Two;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[5].IsEnabled & !marbleList[9].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(5);
                                                EnableHole(9);

                                                selectedMarble = MarbleState.Two;
                                            }
                                            break;

                                        // Position 3, left end of row 2, has four possible jumps:
                                        // up-right over 1 into 0, right over 4 into 5, down-left
                                        // over 6 into 10 and down-right over 7 into 12; all that
                                        // apply are offered together in state Three.
                                        case 3:
                                            if (marbleList[i].IsEnabled & marbleList[1].IsEnabled & !marbleList[0].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(1);
                                                EnableHole(0);

                                                selectedMarble = MarbleState.Three;
                                            }
                                            // The sideways jump along row 2 passes over the centre
                                            // marble 4.
                                            if (marbleList[i].IsEnabled & marbleList[4].IsEnabled & !marbleList[5].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(4);
                                                EnableHole(5);

                                                selectedMarble = MarbleState.Three;
                                            }
                                            // Down-left toward the bottom-left corner.
                                            if (marbleList[i].IsEnabled & marbleList[6].IsEnabled & !marbleList[10].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(6);
                                                EnableHole(10);

                                                selectedMarble = MarbleState.Three;
                                            }
                                            // Down-right toward the bottom-centre position.
                                            if (marbleList[i].IsEnabled & marbleList[7].IsEnabled & !marbleList[12].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(7);
                                                EnableHole(12);

                                                selectedMarble = MarbleState.Three;
                                            }
                                            break;

                                        // Position 4, centre of row 2: it can jump only downward,
                                        // over 7 into 11 or over 8 into 13, because the positions
                                        // above and beside it leave no room for a landing spot.
                                        case 4:
                                            if (marbleList[i].IsEnabled & marbleList[7].IsEnabled & !marbleList[11].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(7);
                                                EnableHole(11);

                                                selectedMarble = MarbleState.Four;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[8].IsEnabled & !marbleList[13].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(8);
                                                EnableHole(13);

                                                selectedMarble = MarbleState.Four;
                                            }
                                            break;

                                        // Position 5, right end of row 2, mirrors position 3:
                                        // up-left over 2 into 0, left over 4 into 3, down-left
                                        // over 8 into 12 and down-right over 9 into 14, all
                                        // offered together in state Five.
                                        case 5:
                                            if (marbleList[i].IsEnabled & marbleList[2].IsEnabled & !marbleList[0].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(2);
                                                EnableHole(0);

                                                selectedMarble = MarbleState.Five;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[4].IsEnabled & !marbleList[3].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(4);
                                                EnableHole(3);

                                                selectedMarble = MarbleState.Five;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[8].IsEnabled & !marbleList[12].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(8);
                                                EnableHole(12);

                                                selectedMarble = MarbleState.Five;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[9].IsEnabled & !marbleList[14].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(9);
                                                EnableHole(14);

                                                selectedMarble = MarbleState.Five;
                                            }
                                            break;

                                        // Position 6, left end of row 3: it can jump up-right over
                                        // 3 into 1 or right over 7 into 8.
                                        case 6:
                                            if (marbleList[i].IsEnabled & marbleList[3].IsEnabled & !marbleList[1].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(3);
                                                EnableHole(1);

                                                selectedMarble = MarbleState.Six;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[7].IsEnabled & !marbleList[8].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(7);
                                                EnableHole(8);

                                                selectedMarble = MarbleState.Six;
                                            }
                                            break;

                                        // Position 7: it can jump up-right over 4 into 2 or right
                                        // over 8 into 9.
                                        case 7:
                                            if (marbleList[i].IsEnabled & marbleList[4].IsEnabled & !marbleList[2].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(4);
                                                EnableHole(2);

                                                selectedMarble = MarbleState.Seven;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[8].IsEnabled & !marbleList[9].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(8);
                                                EnableHole(9);

                                                selectedMarble = MarbleState.Seven;
                                            }
                                            break;

                                        // Position 8 mirrors 7: it can jump up-left over 4 into 1
                                        // or left over 7 into 6.
                                        case 8:
                                            if (marbleList[i].IsEnabled & marbleList[4].IsEnabled & !marbleList[1].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(4);
                                                EnableHole(1);

                                                selectedMarble = MarbleState.Eight;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[7].IsEnabled & !marbleList[6].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(7);
                                                EnableHole(6);

                                                selectedMarble = MarbleState.Eight;
                                            }
                                            break;

                                        // Position 9, right end of row 3, mirrors 6: it can jump
                                        // up-left over 5 into 2 or left over 8 into 7.
                                        case 9:
                                            if (marbleList[i].IsEnabled & marbleList[5].IsEnabled & !marbleList[2].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(5);
                                                EnableHole(2);

                                                selectedMarble = MarbleState.Nine;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[8].IsEnabled & !marbleList[7].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(8);
                                                EnableHole(7);

                                                selectedMarble = MarbleState.Nine;
                                            }
                                            break;

                                        // Position 10, bottom-left corner: it can jump up-right
                                        // over 6 into 3 or right over 11 into 12.
                                        case 10:
                                            if (marbleList[i].IsEnabled & marbleList[6].IsEnabled & !marbleList[3].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(6);
                                                EnableHole(3);

                                                selectedMarble = MarbleState.Ten;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[11].IsEnabled & !marbleList[12].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(11);
                                                EnableHole(12);

                                                selectedMarble = MarbleState.Ten;
                                            }
                                            break;

                                        // Position 11: it can jump up-right over 7 into 4 or right
                                        // over 12 into 13.
                                        case 11:
                                            if (marbleList[i].IsEnabled & marbleList[7].IsEnabled & !marbleList[4].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(7);
                                                EnableHole(4);

                                                selectedMarble = MarbleState.Eleven;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[12].IsEnabled & !marbleList[13].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(12);
                                                EnableHole(13);

                                                selectedMarble = MarbleState.Eleven;
                                            }
                                            break;

                                        // Position 12, bottom centre, has four possible jumps:
                                        // left over 11 into 10, up-left over 7 into 3, up-right
                                        // over 8 into 5 and right over 13 into 14; all that apply
                                        // are offered together in state Twelve.
                                        case 12:
                                            if (marbleList[i].IsEnabled & marbleList[11].IsEnabled & !marbleList[10].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(11);
                                                EnableHole(10);

                                                selectedMarble = MarbleState.Twelve;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[7].IsEnabled & !marbleList[3].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(7);
                                                EnableHole(3);

                                                selectedMarble = MarbleState.Twelve;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[8].IsEnabled & !marbleList[5].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(8);
                                                EnableHole(5);

                                                selectedMarble = MarbleState.Twelve;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[13].IsEnabled & !marbleList[14].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(13);
                                                EnableHole(14);

                                                selectedMarble = MarbleState.Twelve;
                                            }
                                            break;

                                        // Position 13 mirrors 11: it can jump left over 12 into 11
                                        // or up-left over 8 into 4.
                                        case 13:
                                            if (marbleList[i].IsEnabled & marbleList[12].IsEnabled & !marbleList[11].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(12);
                                                EnableHole(11);

                                                selectedMarble = MarbleState.Thirteen;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[8].IsEnabled & !marbleList[4].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(8);
                                                EnableHole(4);

                                                selectedMarble = MarbleState.Thirteen;
                                            }
                                            break;

                                        // Position 14, bottom-right corner, mirrors 10: it can
                                        // jump left over 13 into 12 or up-left over 9 into 5.
                                        case 14:
                                            if (marbleList[i].IsEnabled & marbleList[13].IsEnabled & !marbleList[12].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(13);
                                                EnableHole(12);

                                                selectedMarble = MarbleState.Fourteen;
                                            }
                                            if (marbleList[i].IsEnabled & marbleList[9].IsEnabled & !marbleList[5].IsEnabled)
                                            {
                                                ChosenMarble(i);

                                                JumpMarble(9);
                                                EnableHole(5);

                                                selectedMarble = MarbleState.Fourteen;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    break;

                #endregion

                #region selected marble jump options

                #region selected 0 marble
                // Marble 0 is selected. B cancels through UnselectMarbles; otherwise A on a
                // highlighted hole completes whichever jump led to it, hole 3 over marble 1 or
                // hole 5 over marble 2.
                case MarbleState.Zero:
                    // B is not held back by lastButtonClick, so a cancel is accepted on the first
                    // frame after the selection.
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();

                        // UnselectMarbles resets every marble's look, disables every hole and
                        // returns to Unselected; with all holes disabled, the loop below finds no
                        // landing spot in this frame.
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Hole 3 is enabled while in this state only by the Unselected
                                // jump of 0 over 1, so landing here moves marble 0 to 3 and
                                // removes marble 1.
                                if (i == 3)
                                {
                                    sound.Play();

                                    // The landing position gains a marble and loses its highlight.
                                    EnableMarble(i);
                                    DisableHole(i);

                                    // The mover leaves its start position and gets the default
                                    // look back, so a marble that later lands on position 0 does
                                    // not appear green.
                                    DisableMarble(0);
                                    ResetMarble(0);

                                    // The jumped marble is removed and reset the same way.
                                    DisableMarble(1);
                                    ResetMarble(1);

                                    // Marble 2 was red if the jump into 5 was also on offer; it is
                                    // reset either way.
                                    ResetMarble(2);

                                    // Turning off the other candidate hole also keeps the rest of
                                    // this loop, which continues after ChangeState, from making a
                                    // second move in this frame.
                                    DisableHole(5);

                                    // Returns to Unselected and restarts the half-second pick
                                    // delay.
                                    ChangeState();
                                }
                                // Mirror of the hole 3 branch: marble 0 lands in 5, marble 2 is
                                // removed, and marble 1 and hole 3 are cleared.
                                if (i == 5)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(0);
                                    ResetMarble(0);

                                    DisableMarble(2);
                                    ResetMarble(2);

                                    ResetMarble(1);

                                    DisableHole(3);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 1 marble
                // Marble 1 is selected; its landing holes are 6 (over 3) and 8 (over 4). Each
                // branch keeps the order used in state Zero: fill the landing position, remove the
                // mover and the jumped marble, reset the other candidate, disable the other hole,
                // then ChangeState.
                case MarbleState.One:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 6 removes marble 3; marble 4 loses any red look and
                                // hole 8 is turned off.
                                if (i == 6)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(3);
                                    ResetMarble(3);

                                    DisableMarble(1);
                                    ResetMarble(1);

                                    ResetMarble(4);

                                    DisableHole(8);
                                    ChangeState();
                                }
                                // Landing in 8 removes marble 4; marble 3 is reset and hole 6 is
                                // turned off.
                                if (i == 8)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(1);
                                    ResetMarble(1);

                                    DisableMarble(4);
                                    ResetMarble(4);

                                    ResetMarble(3);

                                    DisableHole(6);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 2 marble
                // Marble 2 is selected; its landing holes are 7 (over 4) and 9 (over 5).
                case MarbleState.Two:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 7 removes marble 4; marble 5 and hole 9 are cleared.
                                if (i == 7)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(2);
                                    ResetMarble(2);

                                    DisableMarble(4);
                                    ResetMarble(4);

                                    ResetMarble(5);

                                    DisableHole(9);

                                    ChangeState();
                                }
                                // Landing in 9 removes marble 5; marble 4 and hole 7 are cleared.
                                if (i == 9)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(5);
                                    ResetMarble(5);

                                    DisableMarble(2);
                                    ResetMarble(2);

                                    ResetMarble(4);

                                    DisableHole(7);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 3 marble
                // Marble 3 is selected; up to four landing holes may be lit: 0 (over 1), 5 (over
                // 4), 10 (over 6) and 12 (over 7). Each branch therefore resets the three other
                // candidate marbles and disables the three other holes.
                case MarbleState.Three:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 0 removes marble 1; marbles 4, 6 and 7 and holes 5,
                                // 10 and 12 are cleared.
                                if (i == 0)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(3);
                                    ResetMarble(3);

                                    DisableMarble(1);
                                    ResetMarble(1);

                                    // Marble 4 is reset although it is not jumped here, because it
                                    // was red if the jump into 5 was also offered.
                                    ResetMarble(4);

                                    ResetMarble(6);
                                    ResetMarble(7);

                                    DisableHole(5);
                                    DisableHole(10);
                                    DisableHole(12);

                                    ChangeState();
                                }
                                // Landing in 5 removes marble 4; marbles 1, 6 and 7 and holes 0,
                                // 10 and 12 are cleared.
                                if (i == 5)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(3);
                                    ResetMarble(3);

                                    DisableMarble(4);
                                    ResetMarble(4);

                                    ResetMarble(1);

                                    ResetMarble(6);
                                    ResetMarble(7);

                                    DisableHole(0);
                                    DisableHole(10);
                                    DisableHole(12);

                                    ChangeState();
                                }
                                // Landing in 10 removes marble 6; marbles 4, 1 and 7 and holes 0,
                                // 5 and 12 are cleared.
                                if (i == 10)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(3);
                                    ResetMarble(3);

                                    DisableMarble(6);
                                    ResetMarble(6);

                                    ResetMarble(4);

                                    ResetMarble(1);
                                    ResetMarble(7);

                                    DisableHole(0);
                                    DisableHole(5);
                                    DisableHole(12);

                                    ChangeState();
                                }
                                // Landing in 12 removes marble 7; marbles 6, 1 and 4 and holes 0,
                                // 5 and 10 are cleared.
                                if (i == 12)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(3);
                                    ResetMarble(3);

                                    DisableMarble(7);
                                    ResetMarble(7);

                                    ResetMarble(6);

                                    ResetMarble(1);
                                    ResetMarble(4);

                                    DisableHole(0);
                                    DisableHole(5);
                                    DisableHole(10);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 4 marble
                // Marble 4 is selected; its landing holes are 11 (over 7) and 13 (over 8).
                case MarbleState.Four:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 11 removes marble 7; marble 8 and hole 13 are
                                // cleared.
                                if (i == 11)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(4);
                                    ResetMarble(4);

                                    DisableMarble(7);
                                    ResetMarble(7);

                                    ResetMarble(8);

                                    DisableHole(13);
                                    ChangeState();
                                }
                                // Landing in 13 removes marble 8; marble 7 and hole 11 are
                                // cleared.
                                if (i == 13)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(8);
                                    ResetMarble(8);

                                    DisableMarble(4);
                                    ResetMarble(4);

                                    ResetMarble(7);

                                    DisableHole(11);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 5 marble
                // Marble 5 is selected; up to four landing holes may be lit: 0 (over 2), 3 (over
                // 4), 12 (over 8) and 14 (over 9), so each branch clears three other marbles and
                // three other holes.
                case MarbleState.Five:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 0 removes marble 2; marbles 4, 8 and 9 and holes 3,
                                // 12 and 14 are cleared.
                                if (i == 0)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(2);
                                    ResetMarble(2);

                                    DisableMarble(5);
                                    ResetMarble(5);

                                    ResetMarble(4);

                                    ResetMarble(8);
                                    ResetMarble(9);

                                    DisableHole(3);
                                    DisableHole(12);
                                    DisableHole(14);

                                    ChangeState();
                                }
                                // Landing in 3 removes marble 4; marbles 2, 8 and 9 and holes 0,
                                // 12 and 14 are cleared.
                                if (i == 3)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(5);
                                    ResetMarble(5);

                                    DisableMarble(4);
                                    ResetMarble(4);

                                    ResetMarble(2);

                                    ResetMarble(8);
                                    ResetMarble(9);

                                    DisableHole(0);
                                    DisableHole(12);
                                    DisableHole(14);

                                    ChangeState();
                                }
                                // Landing in 12 removes marble 8; marbles 2, 4 and 9 and holes 0,
                                // 3 and 14 are cleared.
                                if (i == 12)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(8);
                                    ResetMarble(8);

                                    DisableMarble(5);
                                    ResetMarble(5);

                                    ResetMarble(2);

                                    ResetMarble(4);

                                    ResetMarble(9);

                                    DisableHole(0);
                                    DisableHole(3);
                                    DisableHole(14);

                                    ChangeState();
                                }
                                // Landing in 14 removes marble 9; marbles 2, 4 and 8 and holes 0,
                                // 3 and 12 are cleared.
                                if (i == 14)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(5);
                                    ResetMarble(5);

                                    DisableMarble(9);
                                    ResetMarble(9);

                                    ResetMarble(2);

                                    ResetMarble(4);

                                    ResetMarble(8);

                                    DisableHole(0);
                                    DisableHole(3);
                                    DisableHole(12);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 6 marble
                // Marble 6 is selected; its landing holes are 1 (over 3) and 8 (over 7).
                case MarbleState.Six:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 1 removes marble 3; marble 7 and hole 8 are cleared.
                                if (i == 1)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(3);
                                    ResetMarble(3);

                                    DisableMarble(6);
                                    ResetMarble(6);

                                    ResetMarble(7);

                                    DisableHole(8);
                                    ChangeState();
                                }
                                // Landing in 8 removes marble 7; marble 3 and hole 1 are cleared.
                                if (i == 8)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(6);
                                    ResetMarble(6);

                                    DisableMarble(7);
                                    ResetMarble(7);

                                    ResetMarble(3);

                                    DisableHole(1);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 7 marble
                // Marble 7 is selected; its landing holes are 2 (over 4) and 9 (over 8).
                case MarbleState.Seven:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 2 removes marble 4; marble 8 and hole 9 are cleared.
                                if (i == 2)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(4);
                                    ResetMarble(4);

                                    DisableMarble(7);
                                    ResetMarble(7);

                                    ResetMarble(8);

                                    DisableHole(9);
                                    ChangeState();
                                }
                                // Landing in 9 removes marble 8; marble 4 and hole 2 are cleared.
                                if (i == 9)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(8);
                                    ResetMarble(8);

                                    DisableMarble(7);
                                    ResetMarble(7);

                                    ResetMarble(4);

                                    DisableHole(2);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 8 marble
                // Marble 8 is selected; its landing holes are 1 (over 4) and 6 (over 7).
                case MarbleState.Eight:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 1 removes marble 4; marble 7 and hole 6 are cleared.
                                if (i == 1)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(4);
                                    ResetMarble(4);

                                    DisableMarble(8);
                                    ResetMarble(8);

                                    ResetMarble(7);

                                    DisableHole(6);

                                    ChangeState();
                                }
                                // Landing in 6 removes marble 7; marble 4 and hole 1 are cleared.
                                if (i == 6)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(8);
                                    ResetMarble(8);

                                    DisableMarble(7);
                                    ResetMarble(7);

                                    ResetMarble(4);

                                    DisableHole(1);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 9 marble
                // Marble 9 is selected; its landing holes are 2 (over 5) and 7 (over 8).
                case MarbleState.Nine:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 2 removes marble 5; marble 8 and hole 7 are cleared.
                                if (i == 2)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(5);
                                    ResetMarble(5);

                                    DisableMarble(9);
                                    ResetMarble(9);

                                    ResetMarble(8);

                                    DisableHole(7);
                                    ChangeState();
                                }
                                // Landing in 7 removes marble 8; marble 5 and hole 2 are cleared.
                                if (i == 7)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(8);
                                    ResetMarble(8);

                                    DisableMarble(9);
                                    ResetMarble(9);

                                    ResetMarble(5);

                                    DisableHole(2);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 10 marble
                // Marble 10 is selected; its landing holes are 3 (over 6) and 12 (over 11).
                case MarbleState.Ten:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 3 removes marble 6; marble 11 and hole 12 are
                                // cleared.
                                if (i == 3)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(6);
                                    ResetMarble(6);

                                    DisableMarble(10);
                                    ResetMarble(10);

                                    ResetMarble(11);

                                    DisableHole(12);
                                    ChangeState();
                                }
                                // Landing in 12 removes marble 11; marble 6 and hole 3 are
                                // cleared.
                                if (i == 12)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(10);
                                    ResetMarble(10);

                                    DisableMarble(11);
                                    ResetMarble(11);

                                    ResetMarble(6);

                                    DisableHole(3);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 11 marble
                // Marble 11 is selected; its landing holes are 4 (over 7) and 13 (over 12).
                case MarbleState.Eleven:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 4 removes marble 7; marble 12 and hole 13 are
                                // cleared.
                                if (i == 4)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(11);
                                    ResetMarble(11);

                                    DisableMarble(7);
                                    ResetMarble(7);

                                    ResetMarble(12);

                                    DisableHole(13);
                                    ChangeState();
                                }
                                // Landing in 13 removes marble 12; marble 7 and hole 4 are
                                // cleared.
                                if (i == 13)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(11);
                                    ResetMarble(11);

                                    DisableMarble(12);
                                    ResetMarble(12);

                                    ResetMarble(7);

                                    DisableHole(4);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 12 marble
                // Marble 12 is selected; up to four landing holes may be lit: 10 (over 11), 3
                // (over 7), 5 (over 8) and 14 (over 13), so each branch clears three other marbles
                // and three other holes.
                case MarbleState.Twelve:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 10 removes marble 11; marbles 7, 8 and 13 and holes
                                // 3, 5 and 14 are cleared.
                                if (i == 10)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(11);
                                    ResetMarble(11);

                                    DisableMarble(12);
                                    ResetMarble(12);

                                    ResetMarble(7);
                                    ResetMarble(8);
                                    ResetMarble(13);

                                    DisableHole(3);
                                    DisableHole(5);
                                    DisableHole(14);

                                    ChangeState();
                                }
                                // Landing in 3 removes marble 7; marbles 8, 11 and 13 and holes 5,
                                // 10 and 14 are cleared.
                                if (i == 3)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(7);
                                    ResetMarble(7);

                                    DisableMarble(12);
                                    ResetMarble(12);

                                    ResetMarble(8);
                                    ResetMarble(11);
                                    ResetMarble(13);

                                    DisableHole(5);
                                    DisableHole(10);
                                    DisableHole(14);

                                    ChangeState();
                                }
                                // Landing in 5 removes marble 8; marbles 7, 11 and 13 and holes 3,
                                // 10 and 14 are cleared.
                                if (i == 5)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(8);
                                    ResetMarble(8);

                                    DisableMarble(12);
                                    ResetMarble(12);

                                    ResetMarble(7);
                                    ResetMarble(11);
                                    ResetMarble(13);

                                    DisableHole(3);
                                    DisableHole(10);
                                    DisableHole(14);

                                    ChangeState();
                                }
                                // Landing in 14 removes marble 13; marbles 7, 8 and 11 and holes
                                // 3, 5 and 10 are cleared.
                                if (i == 14)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(12);
                                    ResetMarble(12);

                                    DisableMarble(13);
                                    ResetMarble(13);

                                    ResetMarble(7);
                                    ResetMarble(8);
                                    ResetMarble(11);

                                    DisableHole(3);
                                    DisableHole(5);
                                    DisableHole(10);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 13 marble
                // Marble 13 is selected; its landing holes are 4 (over 8) and 11 (over 12).
                case MarbleState.Thirteen:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 4 removes marble 8; marble 12 and hole 11 are
                                // cleared.
                                if (i == 4)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(8);
                                    ResetMarble(8);

                                    DisableMarble(13);
                                    ResetMarble(13);

                                    ResetMarble(12);

                                    DisableHole(11);
                                    ChangeState();
                                }
                                // Landing in 11 removes marble 12; marble 8 and hole 4 are
                                // cleared.
                                if (i == 11)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(12);
                                    ResetMarble(12);

                                    DisableMarble(13);
                                    ResetMarble(13);

                                    ResetMarble(8);

                                    DisableHole(4);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region selected 14 marble
                // Marble 14 is selected; its landing holes are 5 (over 9) and 12 (over 13).
                case MarbleState.Fourteen:
                    if (GamePad.GetState(activeController).Buttons.B == ButtonState.Pressed)
                    {
                        sound.Play();
                        UnselectMarbles();
                    }
                    /* Check each hole for landing spot */
                    for (int i = 0; i < holeList.Count; i++)
                    {
                        Sprite holeItem = holeList[i];

                        holeItem.Update(gameTime, Game.Window.ClientBounds);

                        /* Check for collision between user controlled sprite and each hole */
                        if (holeItem.CollisionRectangle.Intersects(player.CollisionRectangle))
                        {
                            /* If a jump location has been selected, move selected marble and restore state */
                            if (GamePad.GetState(activeController).Buttons.A == ButtonState.Pressed &
                                holeList[i].IsEnabled)
                            {
                                // Landing in 5 removes marble 9; marble 13 and hole 12 are
                                // cleared.
                                if (i == 5)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(9);
                                    ResetMarble(9);

                                    DisableMarble(14);
                                    ResetMarble(14);

                                    ResetMarble(13);

                                    DisableHole(12);
                                    ChangeState();
                                }
                                // Landing in 12 removes marble 13; marble 9 and hole 5 are
                                // cleared.
                                if (i == 12)
                                {
                                    sound.Play();

                                    EnableMarble(i);
                                    DisableHole(i);

                                    DisableMarble(13);
                                    ResetMarble(13);

                                    DisableMarble(14);
                                    ResetMarble(14);

                                    ResetMarble(9);

                                    DisableHole(5);

                                    ChangeState();
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #endregion
            }

            // The crosshair is updated after the state machine, so this frame's picks were tested
            // against its rectangle as it stood before this call.
            player.Update(gameTime, Game.Window.ClientBounds);

            // Speed for the crosshair's next movement is chosen from where it is after this
            // update.
            AdjustSpeed();

            base.Update(gameTime);
        }

        /// <summary>
        /// Draw game sprites
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Begin with no arguments uses deferred sorting, so sprites appear in call order: each
            // highlight just under its hole, then marbles, then the crosshair on top; the layer
            // depth passed below does not change that order.
            spriteBatch.Begin();

            foreach (Sprite holeItem in holeList)
            {
                // Only holes offered as landing spots get a highlight.
                if (holeItem.IsEnabled)
                {
                    Vector2 holePosition = holeItem.GetPosition;

                    // ContentManager caches loaded assets by name, so this repeated call hands
                    // back the same texture instead of reading the asset again each frame.
                    Texture2D highlightTexture = Game.Content.Load<Texture2D>("sprites/holehighlight");

                    // The highlight is placed at the hole position moved up and left by 6 times
                    // scale (6 pixels at scale 1, 9 at scale 1.5) and drawn with the same scale as
                    // the board.
                    spriteBatch.Draw(highlightTexture,
                        new Vector2(holePosition.X - (6 * scale), holePosition.Y -(6 * scale)),
                        null,
                        Color.White,
                        0.0f,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        1.0f);
                }
                // Every hole is drawn whether or not it is enabled, after its highlight so it sits
                // on top of it.
                holeItem.Draw(gameTime, spriteBatch);
            }

            foreach (Sprite marbleItem in marbleList)
            {
                // Disabled marbles are skipped, which leaves the hole beneath visible as an empty
                // position.
                if (marbleItem.IsEnabled)
                    marbleItem.Draw(gameTime, spriteBatch);
            }

            // Drawn last so the crosshair stays visible over marbles and holes.
            player.Draw(gameTime, spriteBatch);

            // End submits everything queued since Begin.
            spriteBatch.End();

            base.Draw(gameTime);
        }

        #endregion

        #region Draw Methods

        /// <summary>
        /// Manually create holes for board
        /// </summary>
        private void LoadHoles()
        {
            //Set hole size based on scale
            int frameSize = Convert.ToInt16(HOLE_SIZE * scale);

            //hole row 0
            holeList.Add(new MarbleSprite(holeTexture,
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2), 
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) - Convert.ToInt16((180 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            //hole row 1
            holeList.Add(new MarbleSprite(holeTexture, 
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((50 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) - Convert.ToInt16((70 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 2, right of row 1: same height as index 1, 50 scaled pixels right of centre.
            // Example at scale 1 in a 1280 by 720 window: frameSize is 36, so x = 640 - 18 + 50 =
            // 672 and y = 360 - 18 - 70 = 272.
            holeList.Add(new MarbleSprite(holeTexture, 
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((50 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) - Convert.ToInt16((70 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            //hole row 2
            holeList.Add(new MarbleSprite(holeTexture, 
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((100 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((40 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 4, centre of row 2, 40 scaled pixels below the window centre; it is the
            // neighbour passed over by the jumps 1 to 8, 2 to 7, 3 to 5, 5 to 3, 7 to 2 and 8 to
            // 1.
            holeList.Add(new MarbleSprite(holeTexture, 
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((40 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 5, right end of row 2, 100 scaled pixels right of centre; positions in a row
            // are 100 scaled pixels apart and rows are 110 apart.
            holeList.Add(new MarbleSprite(holeTexture,
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((100 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((40 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            //hole row 3
            holeList.Add(new MarbleSprite(holeTexture,
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((150 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 7, second in row 3, 150 scaled pixels below the window centre.
            holeList.Add(new MarbleSprite(holeTexture, 
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((50 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 8, third in row 3, mirroring index 7 across the centre line.
            holeList.Add(new MarbleSprite(holeTexture, 
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((50 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 9, right end of row 3, mirroring index 6.
            holeList.Add(new MarbleSprite(holeTexture, 
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            //hole row 4
            holeList.Add(new MarbleSprite(holeTexture,
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((200 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 11, second in the bottom row, 260 scaled pixels below the window centre.
            holeList.Add(new MarbleSprite(holeTexture,
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((100 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 12, bottom centre, directly below indices 4 and 0.
            holeList.Add(new MarbleSprite(holeTexture,
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 13, mirroring index 11 across the centre line.
            holeList.Add(new MarbleSprite(holeTexture,
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((100 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));

            // Index 14, bottom-right corner and the last hole; holeList then holds fifteen
            // entries, matching the indices used by the move tables in Update and
            // DeterminePossibleMoves.
            holeList.Add(new MarbleSprite(holeTexture,
                                        new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((200 * scale)),
                                        (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                                        new Point(frameSize, frameSize),
                                        0,
                                        new Vector2(0, 0),
                                        scale,
                                        false));
        }

        /// <summary>
        /// Adds fifteen marbles in the same order and at the same board points as LoadHoles, using
        /// the larger marble frame. The level decides which, if any, of positions 0, 1, 3 and 4 is
        /// built with enabled set to false: level 2 gives 0, level 3 gives 1, level 1 gives 3 and
        /// level 4 gives 4; every other level gives none.
        /// </summary>
        private void LoadMarbles(int levelSelect)
        {
            // Example: scale 1.25 gives 48 * 1.25 = 60, so each marble sits 30 pixels up and left
            // of the board point it is centred on.
            int frameSize = Convert.ToInt16(MARBLE_SIZE * scale);

            /* Add marbles for the selected level */

            //Marble row 0
            if (levelSelect != 2)
            {
                // Position 0 is built enabled on every level except 2.
                DrawMarbleZero(true, frameSize);
            }
            else {
                // Level 2's opening gap is the apex.
                DrawMarbleZero(false, frameSize);
            }
            

            //Marble row 1
            if (levelSelect != 3)
            {
                // Position 1 is built enabled on every level except 3.
                DrawMarbleOne(true, frameSize);
            }
            else
            {
                // Level 3's opening gap is the left position of row 1.
                DrawMarbleOne(false, frameSize);
            }
            // Position 2 is added inline and is enabled on every level; no level starts with a gap
            // here.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((50 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) - Convert.ToInt16((70 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            //Marble row 2
            if (levelSelect != 1)
            {
                // Position 3 is built enabled on every level except 1.
                DrawMarbleThree(true, frameSize);
            }
            else
            {
                // Level 1's opening gap is the left end of row 2.
                DrawMarbleThree(false, frameSize);
            }
            if (levelSelect != 4)
            {
                // Position 4 is built enabled on every level except 4.
                DrawMarbleFour(true, frameSize);
            }
            else
            {
                // Level 4's opening gap is the centre of row 2.
                DrawMarbleFour(false, frameSize);
            }

            // Position 5; this and every later position are enabled on every level.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((100 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((40 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            //Marble row 3
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((150 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            // Position 7.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((50 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            // Position 8.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((50 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            // Position 9, right end of row 3.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((150 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            //Marble row 4
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((200 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            // Position 11.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((100 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            // Position 12, bottom centre.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            // Position 13.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((100 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));

            // Position 14, the last marble added, so marbleList reaches fifteen entries.
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) + Convert.ToInt16((200 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((260 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              true));
        }

        /// <summary>
        /// Adds marble 0 at the apex; it has to be the first marble added so that its list index
        /// matches hole 0 and the move tables.
        /// </summary>
        private void DrawMarbleZero(bool enabled, int frameSize)
        {
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) - Convert.ToInt16((180 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              enabled));
        }

        /// <summary>
        /// Adds marble 1; it has to be the second marble added so that it lands at index 1.
        /// </summary>
        private void DrawMarbleOne(bool enabled, int frameSize)
        {
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((50 * scale)),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) - Convert.ToInt16((70 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              enabled));
        }

        /// <summary>
        /// Adds marble 3 at the left end of row 2; it has to follow the inline marble 2 so that it
        /// lands at index 3.
        /// </summary>
        private void DrawMarbleThree(bool enabled, int frameSize)
        {
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                            new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2) - Convert.ToInt16((100 * scale)),
                            (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((40 * scale))),
                            new Point(frameSize, frameSize),
                            0,
                            new Vector2(0, 0),
                            scale,
                            enabled));
        }

        /// <summary>
        /// Adds marble 4 at the centre of row 2; it has to follow marble 3 so that it lands at
        /// index 4.
        /// </summary>
        private void DrawMarbleFour(bool enabled, int frameSize)
        {
            marbleList.Add(new MarbleSprite(mainMarbleTexture,
                              new Vector2((Game.Window.ClientBounds.Width / 2) - (frameSize / 2),
                              (Game.Window.ClientBounds.Height / 2) - (frameSize / 2) + Convert.ToInt16((40 * scale))),
                              new Point(frameSize, frameSize),
                              0,
                              new Vector2(0, 0),
                              scale,
                              enabled));
        }

        #endregion

        #region Game Rules Methods

        /// <summary>
        /// Changes marble texture to green indicating the marble is selected
        /// </summary>
        /// <param name="index"></param>
        private void ChosenMarble(int index)
        {
            // Only the texture changes; the marble stays enabled and in place.
            marbleList[index].ChangeTexture = selectedMarbleTexture;
        }

        /// <summary>
        /// Changes marble texture to red indicating movement available
        /// </summary>
        /// <param name="index"></param>
        private void JumpMarble(int index)
        {
            // Used by Unselected for each marble that the selected one could jump; ResetMarble
            // clears it when the move completes or is cancelled.
            marbleList[index].ChangeTexture = jumpMarbleTexture;
        }

        /// <summary>
        /// Sets marble texture back to the default blue
        /// </summary>
        /// <param name="index"></param>
        private void ResetMarble(int index)
        {
            // Applied both to marbles that stay on the board and to ones just removed, so a
            // removed marble shows the default look if its position is filled again.
            marbleList[index].ChangeTexture = mainMarbleTexture;
        }

        /// <summary>
        /// Sets marble a specific index and make it visible
        /// </summary>
        /// <param name="index"></param>
        private void EnableMarble(int index)
        {
            // Marks the landing position as occupied, which Draw, CheckForEndGame and the move
            // tests all read.
            marbleList[index].IsEnabled = true;
        }

        /// <summary>
        /// Sets marble a specific index and make it invisible
        /// </summary>
        /// <param name="index"></param>
        private void DisableMarble(int index)
        {
            // A disabled marble stays in marbleList so every index keeps its board position; it is
            // skipped by Draw and treated as an empty position.
            marbleList[index].IsEnabled = false;
        }

        /// <summary>
        /// Sets hole a specific index to visible
        /// </summary>
        /// <param name="index"></param>
        private void EnableHole(int index)
        {
            // Marks a landing spot: Draw highlights it and the selected-marble states accept A on
            // it.
            holeList[index].IsEnabled = true;
        }

        /// <summary>
        /// Sets hole a specific index to invisible
        /// </summary>
        /// <param name="index"></param>
        private void DisableHole(int index)
        {
            // Removes the highlight and makes the hole ignore A presses.
            holeList[index].IsEnabled = false;
        }

        /// <summary>
        /// Restores marble selection state, resets delay timer
        /// </summary>
        private void ChangeState()
        {
            // Restarting the timer blocks marble picks for more than BUTTON_TIME_DELAY after any
            // jump or cancel.
            lastButtonClick = 0;
            // Every completed jump and every cancel come back to Unselected through here.
            selectedMarble = MarbleState.Unselected;
        }

        /// <summary>
        /// Removes all available jump locations and reverts state
        /// </summary>
        private void UnselectMarbles()
        {
            // The loop runs over marbleList.Count and uses the same index for holes, so it resets
            // and disables positions 0 to marbleList.Count - 1 in both lists.
            for (int i = 0; i < marbleList.Count; i++)
            {
                ResetMarble(i);
                DisableHole(i);
            }

            ChangeState();
        }

        /// <summary>
        /// Adjusts motion speed of player for easier control near marbles
        /// </summary>
        private void AdjustSpeed()
        {
            // Result: speed 8 while the crosshair touches any marble's SpeedCollisionRectangle and
            // 15 otherwise; with an empty marbleList the speed is left unchanged. Disabled marbles
            // are not skipped, so empty positions slow the crosshair as well.
            for (int i = 0; i < marbleList.Count; i++)
            {
                Sprite marbleItem = marbleList[i];

                if (player.CollisionRectangle.Intersects(marbleItem.SpeedCollisionRectangle))
                {
                    // Returning at the first match keeps a later marble's else branch from setting
                    // the speed back to 15.
                    player.ChangeSpeed = new Vector2(8, 8);
                    return;
                }
                else
                {
                    // Written on every non-matching marble; a later match still returns with 8, so
                    // the final value depends only on whether any marble matched.
                    player.ChangeSpeed = new Vector2(15, 15);
                }
            }
        }

        /// <summary>
        /// Check for two possible ends to the game
        /// </summary>
        private void CheckForEndGame()
        {
            // Two scenarios - number of marbles equals 1 or number of marbles is reduced to no possible moves 

            int finalMarbleCount = 0;
            // Stays -1 if no marble is enabled; otherwise it ends as the highest enabled index.
            int lastMarbleLocation = -1;
            // Keeps the move scan from running once a single marble has already ended the game.
            bool endGameSignaled = false;

            /* Count marbles */
            for (int i = 0; i < marbleList.Count; i++)
            {
                // Only present marbles are counted.
                if (marbleList[i].IsEnabled)
                {
                    finalMarbleCount += 1;
                    lastMarbleLocation = i;
                }
            }

            /* Check to see if only one marble remains */
            if (finalMarbleCount == 1)
            {
                // One marble left ends the game, and its index is passed along.
                StartEndGame(finalMarbleCount, lastMarbleLocation);

                endGameSignaled = true;
            }

            // A full board of 15 is skipped because no jump is possible on it, so the scan would
            // report game over before the first marble is removed. With 0 marbles the scan finds
            // no move and reports a count of 0 and location -1.
            if (!endGameSignaled & finalMarbleCount < 15)
            {
                DeterminePossibleMoves(finalMarbleCount, lastMarbleLocation);
            }
        }

        /// <summary>
        /// Check available marbles for possible moves
        /// </summary>
        /// <param name="finalMarbleCount">Already determind count of marbles</param>
        /// <param name="lastMarbleLocation">Already determined index of remaining marble</param>
        private void DeterminePossibleMoves(int finalMarbleCount, int lastMarbleLocation)
        {
            // Starts true and is cleared by the first move found; each later block runs only while
            // it is still true, so testing stops after the first legal jump.
            bool gameOverSignal = true;

            if (gameOverSignal)
            {
                // Same jump table as Unselected, tested from each position in index order.
                // Position 0: over 1 into 3, or over 2 into 5.
                if (marbleList[0].IsEnabled)
                {
                    if ((marbleList[1].IsEnabled &
                        !marbleList[3].IsEnabled) |
                        (marbleList[2].IsEnabled &
                        !marbleList[5].IsEnabled))
                        gameOverSignal = false;
                }
                if (gameOverSignal)
                {
                    // Position 1: over 3 into 6, or over 4 into 8.
                    if (marbleList[1].IsEnabled)
                    {
                        if ((marbleList[3].IsEnabled &
                            !marbleList[6].IsEnabled) |
                            (marbleList[4].IsEnabled &
                            !marbleList[8].IsEnabled))
                            gameOverSignal = false;
                    }
                    if (gameOverSignal)
                    {
                        // Position 2: over 4 into 7, or over 5 into 9.
                        if (marbleList[2].IsEnabled)
                        {
                            if ((marbleList[4].IsEnabled &
                                !marbleList[7].IsEnabled) |
                                (marbleList[5].IsEnabled &
                                !marbleList[9].IsEnabled))
                                gameOverSignal = false;
                        }
                        if (gameOverSignal)
                        {
                            // Position 3 has four directions: over 1 into 0, over 6 into 10, over
                            // 7 into 12, or over 4 into 5.
                            if (marbleList[3].IsEnabled)
                            {
                                if ((marbleList[1].IsEnabled &
                                    !marbleList[0].IsEnabled) |
                                    (marbleList[6].IsEnabled &
                                    !marbleList[10].IsEnabled) |
                                    (marbleList[7].IsEnabled &
                                    !marbleList[12].IsEnabled) |
                                    (marbleList[4].IsEnabled &
                                    !marbleList[5].IsEnabled))
                                    gameOverSignal = false;
                            }
                            if (gameOverSignal)
                            {
                                // Position 4: only downward, over 7 into 11 or over 8 into 13.
                                if (marbleList[4].IsEnabled)
                                {
                                    if ((marbleList[7].IsEnabled &
                                        !marbleList[11].IsEnabled) |
                                        (marbleList[8].IsEnabled &
                                        !marbleList[13].IsEnabled))
                                        gameOverSignal = false;
                                }
                                if (gameOverSignal)
                                {
                                    // Position 5 has four directions: over 2 into 0, over 4 into
                                    // 3, over 8 into 12, or over 9 into 14.
                                    if (marbleList[5].IsEnabled)
                                    {
                                        if ((marbleList[2].IsEnabled &
                                            !marbleList[0].IsEnabled) |
                                            (marbleList[4].IsEnabled &
                                            !marbleList[3].IsEnabled) |
                                            (marbleList[8].IsEnabled &
                                            !marbleList[12].IsEnabled) |
                                            (marbleList[9].IsEnabled &
                                            !marbleList[14].IsEnabled))
                                            gameOverSignal = false;
                                    }
                                    if (gameOverSignal)
                                    {
                                        // Position 6: over 3 into 1, or over 7 into 8.
                                        if (marbleList[6].IsEnabled)
                                        {
                                            if ((marbleList[3].IsEnabled &
                                                !marbleList[1].IsEnabled) |
                                                (marbleList[7].IsEnabled &
                                                !marbleList[8].IsEnabled))
                                                gameOverSignal = false;
                                        }
                                        if (gameOverSignal)
                                        {
                                            // Position 7: over 4 into 2, or over 8 into 9.
                                            if (marbleList[7].IsEnabled)
                                            {
                                                if ((marbleList[4].IsEnabled &
                                                    !marbleList[2].IsEnabled) |
                                                    (marbleList[8].IsEnabled &
                                                    !marbleList[9].IsEnabled))
                                                    gameOverSignal = false;
                                            }
                                            if (gameOverSignal)
                                            {
                                                // Position 8: over 4 into 1, or over 7 into 6.
                                                if (marbleList[8].IsEnabled)
                                                {
                                                    if ((marbleList[4].IsEnabled &
                                                        !marbleList[1].IsEnabled) |
                                                        (marbleList[7].IsEnabled &
                                                        !marbleList[6].IsEnabled))
                                                        gameOverSignal = false;
                                                }
                                                if (gameOverSignal)
                                                {
                                                    // Position 9: over 5 into 2, or over 8 into 7.
                                                    if (marbleList[9].IsEnabled)
                                                    {
                                                        if ((marbleList[5].IsEnabled &
                                                            !marbleList[2].IsEnabled) |
                                                            (marbleList[8].IsEnabled &
                                                            !marbleList[7].IsEnabled))
                                                            gameOverSignal = false;
                                                    }
                                                    if (gameOverSignal)
                                                    {
                                                        // Position 10: over 6 into 3, or over 11 into 12.
                                                        if (marbleList[10].IsEnabled)
                                                        {
                                                            if ((marbleList[6].IsEnabled &
                                                                !marbleList[3].IsEnabled) |
                                                                (marbleList[11].IsEnabled &
                                                                !marbleList[12].IsEnabled))
                                                                gameOverSignal = false;
                                                        }
                                                        if (gameOverSignal)
                                                        {
                                                            // Position 11: over 7 into 4, or over 12 into 13.
                                                            if (marbleList[11].IsEnabled)
                                                            {
                                                                if ((marbleList[7].IsEnabled &
                                                                    !marbleList[4].IsEnabled) |
                                                                    (marbleList[12].IsEnabled &
                                                                    !marbleList[13].IsEnabled))
                                                                    gameOverSignal = false;
                                                            }
                                                            if (gameOverSignal)
                                                            {
                                                                // Position 12 has four directions: over 11 into 10,
                                                                // over 7 into 3, over 8 into 5, or over 13 into 14.
                                                                if (marbleList[12].IsEnabled)
                                                                {
                                                                    if ((marbleList[11].IsEnabled &
                                                                        !marbleList[10].IsEnabled) |
                                                                        (marbleList[7].IsEnabled &
                                                                        !marbleList[3].IsEnabled) |
                                                                        (marbleList[8].IsEnabled &
                                                                        !marbleList[5].IsEnabled) |
                                                                        (marbleList[13].IsEnabled &
                                                                        !marbleList[14].IsEnabled))
                                                                        gameOverSignal = false;
                                                                }
                                                                if (gameOverSignal)
                                                                {
                                                                    // Position 13: over 12 into 11, or over 8 into 4.
                                                                    if (marbleList[13].IsEnabled)
                                                                    {
                                                                        if ((marbleList[12].IsEnabled &
                                                                            !marbleList[11].IsEnabled) |
                                                                            (marbleList[8].IsEnabled &
                                                                            !marbleList[4].IsEnabled))
                                                                            gameOverSignal = false;
                                                                    }
                                                                    if (gameOverSignal)
                                                                    {
                                                                        // Position 14: over 13 into 12, or over 9 into 5.
                                                                        if (marbleList[14].IsEnabled)
                                                                        {
                                                                            if ((marbleList[13].IsEnabled &
                                                                                !marbleList[12].IsEnabled) |
                                                                                (marbleList[9].IsEnabled &
                                                                                !marbleList[5].IsEnabled))
                                                                                gameOverSignal = false;
                                                                        }
                                                                        if (gameOverSignal)
                                                                        {
                                                                            // No position had a jump. Example: marbles only at 0
                                                                            // and 6 give a count of 2 and lastMarbleLocation 6.
                                                                            // This runs again on every later scan while the
                                                                            // board stays unchanged.
                                                                            StartEndGame(finalMarbleCount, lastMarbleLocation);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands the result to the host: the count, the index of the highest-numbered marble left
        /// (or -1) and the game-over flag. Nothing in this class stops the scans, so while the
        /// board is unchanged the same values are sent again every 100 ms.
        /// </summary>
        private void StartEndGame(int finalMarbleCount, int lastMarbleLocation)
        {

            ((Marble_Puzzle.Game)Game).SetMarbleCount = finalMarbleCount;
            ((Marble_Puzzle.Game)Game).SetMarbleLocation = lastMarbleLocation;
            ((Marble_Puzzle.Game)Game).SignalGameOver = true;
        }

        #endregion

        #region Getter/Setter Methods

        /// <summary>
        /// State to check if user has existing marble available for movement
        /// </summary>
        public bool IsMarbleSelected
        {
            // True in every state other than Unselected and RemoveMarble, which includes DrawLevel
            // before the board exists.
            get
            {
                if (selectedMarble == MarbleState.Unselected | selectedMarble == MarbleState.RemoveMarble)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// State to check if a marble has been removed
        /// </summary>
        public bool IsMarbleRemoved
        {
            // False only while a full board is waiting for its first marble to be taken out;
            // levels 1 to 4 report true from their first Update, and DrawLevel also reports true.
            get
            {
                if (selectedMarble == MarbleState.RemoveMarble)
                    return false;
                else
                    return true;
            }
        }

        #endregion

        #region Enums

        /// <summary>
        ///  All of the different marble selection
        /// </summary>
        enum MarbleState
        {
            /// <summary>
            /// Values are set explicitly; each state from Zero to Fourteen is three more than the
            /// marble index it names, so Zero is 3 and Fourteen is 17. DrawLevel is the field's
            /// starting value.
            /// </summary>
            DrawLevel = 0,
            /// <summary>
            /// Used only for boards built with all fifteen marbles.
            /// </summary>
            RemoveMarble = 1,
            /// <summary>
            /// The resting state between moves; ChangeState and UnselectMarbles both return here.
            /// </summary>
            Unselected = 2,
            /// <summary>
            /// States from here on mean the marble at the named index is selected and its landing
            /// holes are lit.
            /// </summary>
            Zero = 3,
            One = 4,
            Two = 5,
            Three = 6,
            Four = 7,
            Five = 8,
            Six = 9,
            Seven = 10,
            Eight = 11,
            Nine = 12,
            Ten = 13,
            Eleven = 14,
            Twelve = 15,
            Thirteen = 16, 
            /// <summary>
            /// Selected state for the bottom-right corner, the highest index on the board.
            /// </summary>
            Fourteen = 17
        }

        #endregion
    }
}
