// Replacement written for this project: the framework's sprite batch helpers, which are not to be
// had. Drawing and touch points share one scale from the game's 1280x720 to the back buffer.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RENNONEX.Core.SpriteBatchExt
{
    public static class SpriteBatchExtension
    {
        public static Vector2 Scale = Vector2.One;

        public static void Begin(SpriteBatch spriteBatch)
        {
            Begin(spriteBatch, SpriteSortMode.Deferred, BlendState.AlphaBlend);
        }

        public static void Begin(SpriteBatch spriteBatch, SpriteSortMode sortMode, BlendState blendState)
        {
            spriteBatch.Begin(sortMode, blendState, null, null, null, null, Matrix.CreateScale(Scale.X, Scale.Y, 1f));
        }

        /// <summary>
        /// A touch point in the game's 1280x720 coordinates.
        /// </summary>
        public static Vector2 Transform(this Vector2 position)
        {
            return position / Scale;
        }
    }
}
