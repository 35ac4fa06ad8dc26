using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Marble_Puzzle
{
    /// <summary>
    /// A sprite whose movement comes only from its speed vector, with no player input.
    /// </summary>
    internal class MarbleSprite : Sprite
    {
        /// <summary>
        /// Constructs a new MarbleSprite object.
        /// </summary>
        public MarbleSprite(Texture2D textureImage, Vector2 position,
            Point frameSize, int collisionOffset, Vector2 speed, float scale, bool enabled)
            : base(textureImage, position, frameSize, collisionOffset, speed, scale, enabled)
        {
        }

        /// <summary>
        /// Gets the direction/velocity the sprite is moving.
        /// </summary>
        public override Vector2 Direction
        {
            // Returns speed as it is, without the scale factor that UserControlledSprite applies.
            // A marble moves by exactly its speed each step.
            get
            {
                return speed;
            }
        }
    }
}
