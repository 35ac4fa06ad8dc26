using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Marble_Puzzle
{
    /// <summary>
    /// A sprite moved by the left thumbstick of one gamepad. Update keeps it inside the window
    /// using the unscaled frameSize.
    /// </summary>
    class UserControlledSprite : Sprite
    {
        /// <summary>
        /// Until SetController is assigned, this holds the enum default, PlayerIndex.One.
        /// </summary>
        private PlayerIndex controller;

        /// <summary>
        /// The sprite is always created enabled.
        /// </summary>
        public UserControlledSprite(Texture2D textureImage, Vector2 position,
            Point frameSize, int collisionOffset, Vector2 speed, float scale)
            :  base(textureImage, position, frameSize, collisionOffset, speed, scale, true)
        {
        }

        /// <summary>
        /// Gets the direction the sprite is moving.
        /// </summary>
        public override Vector2 Direction
        {
            // The gamepad is read on every access, so two reads in one frame can differ. Stick Y
            // is subtracted because stick-up is positive while screen Y grows downward. For
            // example, stick (0.5, 1) with speed (4, 4) and scale 0.5 gives (0.5, -1) × (2, 2) =
            // (1, -2).
            get
            {
                // Always start at Vector2.Zero.
                Vector2 inputDirection = Vector2.Zero;

                // Check for input.
                GamePadState gamePadState = GamePad.GetState(controller);

                // Check for horizontal direction.
                if (gamePadState.ThumbSticks.Left.X != 0)
                    inputDirection.X += gamePadState.ThumbSticks.Left.X;

                // Check for vertical direction.
                if (gamePadState.ThumbSticks.Left.Y != 0)
                    inputDirection.Y -= gamePadState.ThumbSticks.Left.Y;

                // Calculate the direction, factored by speed and scale.
                return inputDirection * (speed * scale);
            }
        }

        /// <summary>
        /// Updates the state of the sprite.
        /// </summary>
        public override void Update(GameTime gameTime,
            Rectangle clientBounds)
        {
            // Move the sprite.
            position += Direction;

            // Don't allow the sprite to leave the game window.

            // Left border
            if (position.X < 0)
                position.X = 0;

            // Top border
            if (position.Y < 0)
                position.Y = 0;

            // Right border
            if (position.X > clientBounds.Width - frameSize.X)
                position.X = clientBounds.Width - frameSize.X;

            // Bottom border
            if (position.Y > clientBounds.Height - frameSize.Y)
                position.Y = clientBounds.Height - frameSize.Y;

            // Let the base class do its update processing.
            base.Update(gameTime, clientBounds);
        }

        /// <summary>
        /// Sets the player index of the controller that moves this sprite.
        /// </summary>
        public PlayerIndex SetController
        {
            // This property can only be written. The controller cannot be read back through it.
            set { controller = value; }
        }
    }
}
