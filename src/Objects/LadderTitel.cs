/*
 * Draws the gamble title texture and, after Start, makes it shake and pulse. Every 80 ms it picks
 * a new random offset from GetNumberRange(-8, 8) on each axis. A 40 ms glow animation reverses
 * direction each time it ends, and it drives an additive, slightly enlarged copy drawn over the
 * base image. Stop resets the offset and halts both timers, and it also runs after the out
 * transition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using RENNONEX.Core.Widgets;
using RENNONEX.Core.Interfaces;
using Take5.Logic;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.RNG;
using System.Runtime;
using RENNONEX.Core.Timer;
using RENNONEX.Core.Animation;

namespace Take5.Objects
{
  class LadderTitel : Widget
  {
    private Texture2D texture;
    private bool animation = false;
    private SimpleTimer timer = new SimpleTimer();
    private TimeBasedAnimation glow = new TimeBasedAnimation();
    private Vector2 shake = Vector2.Zero;
    private Vector2 position;

    public override Vector2 Position
    {
      get
      {
        return position;
      }
      set
      {
        position = value;
      }
    }


    public LadderTitel( IWidgetManager manager, IWidget parent )
      : base( manager, parent )
    {
    }

    public override void LoadContent( ContentManager content )
    {
      texture = content.Load<Texture2D>( "Textures/gambletitel" );
      base.LoadContent( content );
    }

    public override void UnLoadContent()
    {
      texture = null;
      base.UnLoadContent();
    }

    public override void Update( GameTime gameTime )
    {
      if( animation )
      {
        timer.Update( gameTime );
        // A new offset is picked only when the timer has lapsed, so the shake changes position
        // once per 80 ms period.
        if( !timer.Enabled )
        {
	        timer.Start( TimeSpan.FromMilliseconds( 80 ) );   // 80 
  	      shake = new Vector2(  CasinoRNG.GetNumberRange( -8, 8 ), 
                              CasinoRNG.GetNumberRange( -8, 8 ) );
        }

        glow.Update( gameTime );
        if( !glow.Enabled )
        {
          // Multiplying by -1 reverses the previous direction, so the glow runs back and forth for
          // as long as the animation is on.
          glow.Start( TimeSpan.FromMilliseconds( 40 ), glow.Direction * -1 );
        }
      }
      base.Update( gameTime );
    }

    public override void Draw( SpriteBatch spriteBatch )
    {
      spriteBatch.Begin();
      try
      {
        spriteBatch.Draw( texture, position + shake, FadeColor);
      }
      finally
      {
        spriteBatch.End();
      }

      if( animation )
      {
        spriteBatch.Begin( SpriteSortMode.Deferred, BlendState.Additive );
        try
        {
          // The origin is the texture centre, so scaling grows the copy about its middle. Adding
          // origin to the position keeps the copy aligned with the base image.
          Vector2 origin = new Vector2( texture.Width / 2, texture.Height / 2 );
          // At glow position 1 the copy is 3% larger and at full FadeColor; at 0 it is the base
          // size and fully transparent, so the additive blend adds nothing.
          float scale = 1 + 0.03f * glow.Position;
          spriteBatch.Draw( texture, position + origin + shake, null, FadeColor * glow.Position, 0, origin, scale, SpriteEffects.None, 0 );
        }
        finally
        {
          spriteBatch.End();
        }
      }

    }

    /// <summary>
    /// Restarts both timers, and the glow always begins in direction 1.
    /// </summary>
    public void Start()
    {
        animation = true;
	      timer.Start( TimeSpan.FromMilliseconds( 80 ) );   // 80 
	      glow.Start( TimeSpan.FromMilliseconds( 40 ), 1 );   // 40
    }

    public void Stop()
    {
      animation = false;
      shake = Vector2.Zero;
      timer.Stop();
      glow.Stop();
    }

    protected override void DoAfterOutTransition()
    {
      Stop();
      base.DoAfterOutTransition();
    }
  }
}
