/*
 * Shows a winning symbol with an additive highlight on top that blinks every 200 ms. The symbol
 * texture is drawn on every Draw call, and the highlight only during visible half-cycles. Enabling
 * makes the highlight visible and restarts the timer. Disabling stops the timer, and that also
 * stops the blink, because Update only advances a timer that is running.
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
using Take5.Logic;

namespace Take5.Objects
{
  public class SymbolWinAnimation : SlotAnimation
  {
    private Texture2D textureSymbol;
    private Texture2D textureHighlight;
    private SlotSymbol symbol;
    private bool visstate = true;
    private SimpleTimer timer = new SimpleTimer();
    private TimeSpan interval = TimeSpan.FromMilliseconds(200);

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
        {
          visstate = true;
          timer.Start( interval );
        }
        else
          timer.Stop();
      }
    }
    #endregion

    public SymbolWinAnimation( SlotSymbol symbol )
      : base( 15 )
    {
      this.symbol = symbol;
    }

    public override void LoadContent( ContentManager content )
    {
      // The symbol image comes from the Symbols/Low folder under the name SlotInfo gives for the
      // symbol; the highlight texture is the same for every symbol.
      textureSymbol = content.Load<Texture2D>( "Symbols/Low/" + SlotInfo.SlotSymbolName( symbol ) );
      textureHighlight = content.Load<Texture2D>( "Textures/symbolhighlight" );
    }

    public override void ReleaseContent()
    {
      textureSymbol = null;
      textureHighlight = null;
    }

    public override void Draw( SpriteBatch spriteBatch, Vector2 drawPosition, bool batch )
    {
      // Always Draw the symbol
      spriteBatch.Begin();
      // The batch argument is not consulted here: both passes open and close their own batch, so
      // the caller must not have a batch open.
      try
      {
        spriteBatch.Draw( textureSymbol, drawPosition, Color.White );
      }
      finally
      {
        spriteBatch.End();
      }

      // Draw the highlight if vis == true
      if( !visstate )
        return;

      spriteBatch.Begin( SpriteSortMode.Deferred, BlendState.Additive );
      try
      {
        spriteBatch.Draw( textureHighlight, drawPosition, Color.White );
      }
      finally
      {
        spriteBatch.End();
      }
    }

    public override void Update( GameTime gameTime )
    {
      base.Update( gameTime );

      // Requiring timer.Enabled means that once the timer is stopped, the blink stays frozen until
      // the animation is enabled again.
      if( Enabled && timer.Enabled )
      {
        timer.Update( gameTime );
        if( !timer.Enabled )
        {
          visstate = !visstate;
          timer.Start( interval );
        }
      }
    }
  }
}
