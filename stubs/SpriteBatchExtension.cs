// Replacement written for this project: the framework's sprite batch helpers, which are not to be
// had. The game's window is its 1280x720 coordinates, so drawing and touch points take no scale.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RENNONEX.Core.SpriteBatchExt
{
    public static class SpriteBatchExtension
    {
        public static void Begin(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
        }

        public static void Begin(SpriteBatch spriteBatch, SpriteSortMode sortMode, BlendState blendState)
        {
            spriteBatch.Begin(sortMode, blendState);
        }

        /// <summary>
        /// A touch point in the game's 1280x720 coordinates.
        /// </summary>
        public static Vector2 Transform(this Vector2 position)
        {
            return position;
        }
    }
}
