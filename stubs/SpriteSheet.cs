// Replacement written for this project: the sprite sheet runtime, which is not to be had.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteSheetRuntime
{
    public class SpriteSheet
    {
        private Rectangle[] sourceRectangles;

        public Texture2D Texture { get; private set; }

        public SpriteSheet(Texture2D texture, Rectangle[] sourceRectangles)
        {
            Texture = texture;
            this.sourceRectangles = sourceRectangles;
        }

        public Rectangle SourceRectangle(int index)
        {
            return sourceRectangles[index];
        }
    }
}
