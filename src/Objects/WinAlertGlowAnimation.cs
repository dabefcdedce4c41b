/*
 * Fades a named texture in and out by looking up an alpha value for the current animation frame.
 * The constructor passes 20 to the base class, which equals the length of the alpha table that
 * animationIndex indexes, and the frame rate is set to 30 per second. Draw does nothing while the
 * animation is disabled or the frame index is negative.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using RENNONEX.Core.SpriteBatchExt;

namespace Take5.Objects
{
  public class WinAlertGlowAnimation : SlotAnimation
  {
    private Texture2D texture;
    private string name;
    /// <summary>
    /// Alpha rises from 0.0 to 1.0 over the first ten entries (0.8 is skipped on the way up) and
    /// falls back to 0.0; index 9 is full brightness.
    /// </summary>
    private static float[] transFrameMap = {
                                                                         0.0f, 0.1f, 0.2f, 0.3f, 
                                                                         0.4f, 0.5f, 0.6f, 0.7f, 
                                                                         0.9f, 1.0f, 0.9f, 0.8f, 
                                                                         0.7f, 0.6f, 0.5f, 0.4f, 
                                                                         0.3f, 0.2f, 0.1f, 0.0f  };

    public WinAlertGlowAnimation( string name ) : base( 20 )
    {
      this.name = name;
      animationFramesPerSecond = 30;
    }

    public override void LoadContent( ContentManager content )
    {
      texture = content.Load<Texture2D>( name );
      // Marks the animation loaded here instead of through the base class.
      isLoaded = true;
    }

    public override void ReleaseContent()
    {
      texture = null;
      base.ReleaseContent();
    }

    public override void Draw( SpriteBatch spriteBatch, Vector2 drawPosition, bool batch )
    {
      if( !Enabled || animationIndex < 0)
        return;

      if( batch )
        spriteBatch.Begin();

      try
      {
        // For example, animationIndex 4 gives alpha 0.4, which tints the texture with Color.White
        // * 0.4.
        float alphaTransparenz = transFrameMap[animationIndex];
        spriteBatch.Draw( texture, drawPosition, Color.White * alphaTransparenz );
      }
      finally
      {
        if( batch )
          spriteBatch.End();
      }
    }



  }
}
