/*
 * Blinks a multiplier badge whose texture is picked by the Multiplier field, toggling between
 * shown and hidden every 250 ms while enabled. Multiplier must be set before LoadContent, because
 * the texture path is built from it. Enabling restarts the timer but leaves the shown state as it
 * was, so a re-enabled badge may start out hidden.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Timer;

namespace Take5.Objects
{
  public class SymbolMultiplierAnimation : SlotAnimation
  {
    private Texture2D texture;
    private SimpleTimer timer = new SimpleTimer();

    private bool visstate = true;
    /// <summary>
    /// For example, 3 loads "Spark/Textures/Multiplier/x3".
    /// </summary>
    public int Multiplier = 1;

    #region Property

    public override bool Enabled 
    { 
      get 
      { 
        return base.Enabled; 
      }
      set 
      { 
        base.Enabled = value;
        if( value )
          timer.Start( TimeSpan.FromMilliseconds( 250 ) );
      }
    }
    #endregion

    public SymbolMultiplierAnimation()
      : base( 15 )
    {
      animationFramesPerSecond = 15;
    }

    public override void LoadContent( ContentManager content )
    {
      texture = content.Load<Texture2D>( "Spark/Textures/Multiplier/x" + Multiplier.ToString() );
      base.LoadContent( content );
    }

    public override void ReleaseContent()
    {
      texture = null;
      base.ReleaseContent();
    }

    public override void Update( GameTime gameTime )
    {
      if( Enabled )
      {
        timer.Update( gameTime );
        if( !timer.Enabled )
        {
          timer.Start( TimeSpan.FromMilliseconds( 250 ) );
          visstate = !visstate;
        }
      }
      base.Update( gameTime );
    }

    public override void Draw( SpriteBatch spriteBatch, Vector2 drawPosition, bool batch )
    {
      // Hidden half-cycles draw nothing at all.
      if( !visstate )
        return;

      // When batch is false, the caller must already have Begin called on the sprite batch.
      if( batch )
        spriteBatch.Begin();
      try
      {
        spriteBatch.Draw( texture, drawPosition, Color.White );
      }
      finally
      {
        if( batch )
          spriteBatch.End();
      }

    }
  }
}
