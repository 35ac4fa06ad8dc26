using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Marble_Puzzle
{
    /// <summary>
    /// Hosts the board: opens the window, hands the SpriteManager its settings and shows the result.
    /// </summary>
    public class Game : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteManager spriteManager;

        SoundEffect sound;

        PlayerIndex controllingPlayer = PlayerIndex.One;

        float scale;
        int level = 1;
        int marbleCount;
        int marbleLocation;
        bool gameOver = false;

        /// <summary>
        /// Creates a 1280x720 game.
        /// </summary>
        public Game()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Works out the scale of the board and starts the first one.
        /// </summary>
        protected override void Initialize()
        {
            //Board offsets are laid out for 720 lines
            scale = GraphicsDevice.PresentationParameters.BackBufferHeight / 720f;

            NewBoard();

            base.Initialize();
        }

        protected override void LoadContent()
        {
            sound = Content.Load<SoundEffect>("sounds/click");

            base.LoadContent();
        }

        /// <summary>
        /// Back quits; Start after a game over begins the next board.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            GamePadState gamePadState = GamePad.GetState(controllingPlayer);

            if (gamePadState.Buttons.Back == ButtonState.Pressed)
                Exit();

            if (gameOver & gamePadState.Buttons.Start == ButtonState.Pressed)
            {
                //Only one marble left moves on to the next level
                if (marbleCount == 1)
                    level++;

                Components.Remove(spriteManager);
                NewBoard();
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }

        /// <summary>
        /// Replaces the board with a new one at the current level.
        /// </summary>
        private void NewBoard()
        {
            gameOver = false;

            spriteManager = new SpriteManager(this);
            Components.Add(spriteManager);

            Window.Title = "Marble Puzzle - Level " + level;
        }

        #region Getter/Setter Methods

        public float GetScale
        {
            get { return scale; }
        }

        public int GetLevel
        {
            get { return level; }
        }

        public PlayerIndex GetControllingPlayer
        {
            get { return controllingPlayer; }
        }

        public SoundEffect GetSound
        {
            get { return sound; }
        }

        public int SetMarbleCount
        {
            set { marbleCount = value; }
        }

        public int SetMarbleLocation
        {
            set { marbleLocation = value; }
        }

        /// <summary>
        /// Ends the game, the board stays as it is and the title tells the result.
        /// </summary>
        public bool SignalGameOver
        {
            set
            {
                gameOver = value;

                if (marbleCount == 1)
                    Window.Title = "Marble Puzzle - Level " + level + " - Game over: 1 marble left, in hole " + marbleLocation + " - press Start";
                else
                    Window.Title = "Marble Puzzle - Level " + level + " - Game over: " + marbleCount + " marbles left - press Start";
            }
        }

        #endregion
    }
}
