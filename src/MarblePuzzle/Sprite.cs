using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Marble_Puzzle
{
    abstract class Sprite
    {
        private Texture2D textureImage;
        private int collisionOffset;
        private bool enabled;

        protected Vector2 position;
        protected Point frameSize;
        protected Vector2 speed;
        protected float scale;

        /// <summary>
        /// Constructs a sprite drawn from a single frame texture.
        /// </summary>
        public Sprite(Texture2D textureImage, Vector2 position,
            Point frameSize, int collisionOffset, Vector2 speed, float scale, bool enabled)
        {
            this.textureImage = textureImage;
            this.position = position;
            this.frameSize = frameSize;
            this.collisionOffset = collisionOffset;
            this.speed = speed;
            this.scale = scale;
            this.enabled = enabled;
        }

        /// <summary>
        /// Gets the direction the sprite is moving.
        /// </summary>
        public abstract Vector2 Direction
        {
            get;
        }

        /// <summary>
        /// Updates the state of the sprite.
        /// </summary>
        public virtual void Update(GameTime gameTime, Rectangle clientBounds)
        {
        }

        /// <summary>
        /// Draws the sprite's texture at its position and scale.
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(textureImage,
                position,
                null,
                Color.White,
                0.0f,
                Vector2.Zero,
                scale,
                SpriteEffects.None,
                0.0f);
        }

        /// <summary>
        /// Gets the frame of the sprite less its collision offset.
        /// </summary>
        public Rectangle CollisionRectangle
        {
            get
            {
                return new Rectangle((int)position.X + collisionOffset,
                    (int)position.Y + collisionOffset,
                    frameSize.X - (collisionOffset * 2),
                    frameSize.Y - (collisionOffset * 2));
            }
        }

        /// <summary>
        /// Gets a zone half a frame wider on each side of the sprite, where the player slows down.
        /// </summary>
        public Rectangle SpeedCollisionRectangle
        {
            get
            {
                return new Rectangle((int)position.X - (frameSize.X / 2),
                    (int)position.Y - (frameSize.Y / 2),
                    frameSize.X * 2,
                    frameSize.Y * 2);
            }
        }

        public bool IsEnabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public Vector2 GetPosition
        {
            get { return position; }
        }

        public Texture2D ChangeTexture
        {
            set { textureImage = value; }
        }

        public Vector2 ChangeSpeed
        {
            set { speed = value; }
        }
    }
}
