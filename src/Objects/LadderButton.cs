/*
 * Implements a touch button whose look comes from one sprite sheet laid out as two columns and
 * four rows. Pressing inside the bounds gives the pressed look, and while pressed an additive
 * shine pass is drawn between the base shine and the button face. A tap inside the bounds starts a
 * stretch animation. OnClick is then raised through that animation's own click event, not directly
 * by the tap. Input is ignored while the button is disabled, before its texture is loaded, or
 * while the animation runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using RENNONEX.Core.Animation;
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Localization;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Widgets;
using Take5.Logic;

namespace Take5.Objects
{
  class LadderButton : Widget
  {
    #region Private
    private Texture2D texture;
    private int itemWidth;
    private int itemHeight;
    private bool down;
    private bool isKeyDown;
    private Vector2 position;
    #endregion

    #region Property
    /// <summary>
    /// Serves both as the hit area and as the unstretched draw rectangle; its size is one sprite
    /// cell and its corner is Position.
    /// </summary>
    public Rectangle Bounds
    {
      get
      {
        return new Rectangle( (int)Position.X, (int)Position.Y, itemWidth, itemHeight );
      }
    }
    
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
    #endregion

    #region Variables
    // Animation
    private ButtonStretchAnimation animation = new ButtonStretchAnimation();
    /// <summary>
    /// Chooses the sprite-sheet column: Collect uses the right column, and every other type uses
    /// the left.
    /// </summary>
    public LadderButtonType ButtonType;
    public bool Enabled = true;
    #endregion

    #region Events
    public event EventHandler OnClick;
    #endregion

    public LadderButton( IWidgetManager manager, IWidget parent )
      : base( manager, parent )
    {
      // The click goes through the animation, so OnClick is raised by the animation and not by
      // HandleInput.
      animation.OnClick += animation_OnClick;
    }

    void animation_OnClick( object sender, EventArgs e )
    {
      DoClick();
    }

    public override void LoadContent( ContentManager content )
    {
      if( CanLoadContent )
      {
        texture = content.Load<Texture2D>( MultiLanguageSupport.FormatLocalizedTexture("", "ladderbuttons" ) );
        // The sheet is two cells wide and four tall; for example, a 400x480 texture gives 200x120
        // cells.
        itemWidth = texture.Width / 2;
        itemHeight = texture.Height / 4;
      }
    }

    public override void Draw( SpriteBatch spriteBatch )
    {
      spriteBatch.Begin();
      try
      {
        if( Enabled )
          spriteBatch.Draw( texture, animation.StretchedRect( Bounds ), ShineRect, FadeColor );
      }
      finally
      {
        spriteBatch.End();
      }

      // The additive pass brightens the pressed button; while the stretch animation runs, its
      // brightness is scaled by the animation's progress, and otherwise it is at full strength.
      if( down )
      {
        spriteBatch.Begin( SpriteSortMode.Immediate, BlendState.Additive );
        try
        {
          if( Enabled )
            spriteBatch.Draw( texture, animation.StretchedRect( Bounds ), ShineRect, FadeColor * ( animation.StateEnabled ? animation.StatePosition : 1f ) );
        }
        finally
        {
          spriteBatch.End();
        }
      }

      spriteBatch.Begin();
      try
      {
        // The face is drawn even when the button is disabled, using the disabled row from
        // ButtonSourceRect.
        spriteBatch.Draw( texture, animation.StretchedRect( Bounds ), ButtonSourceRect( Enabled, down ), FadeColor );
      }
      finally
      {
        spriteBatch.End();
      }
    }

    public override void HandleInput( TouchCollection touchState, List<GestureSample> gestures )
    {
      // Checking animation.Enabled keeps a second tap from restarting the stretch before the
      // current one ends.
      if( Enabled && texture != null && !animation.Enabled  )
      {
        // Touch State bekommt man nicht im DoInput! Zeitverzögerung etc.
        bool released = false;
        Vector2 releasedPos = Vector2.Zero; 
       
        #region Button Down
        // Only the first touch that is Pressed or Released decides the pressed state; a press
        // outside the bounds clears it, and Moved touches are passed over.
        foreach( TouchLocation pos in touchState )
        {
          if( pos.State == TouchLocationState.Pressed )
          {
            if( IntersectWith( pos.Position.Transform() ) )
            {
              down =  true;
              break;
            }
            else
            {
              down = false;
              break;
            }
          }
          else
          if( pos.State == TouchLocationState.Released )
          {
            down = false;
            break;
          }
        }

        // Only the first gesture of the frame is examined.
        if( gestures.Count > 0 )
        {
          if( gestures[0].GestureType == GestureType.Tap )
          {
            released = true;
            releasedPos = gestures[0].Position.Transform();
          }
        }

        if( released )
        {
          // isKeyDown stops taps that arrive in back-to-back frames from triggering twice; it is
          // reset on any frame without a tap.
          if( !isKeyDown && IntersectWith( releasedPos ) )
          {
            animation.Start();
            // Clears the pressed look, because no Released touch may follow a tap in this frame.
            down = false;
            isKeyDown = true;
          }
        }
        else 
          isKeyDown = false;
      }
      base.HandleInput( touchState, gestures );
    }
        #endregion

    public override void Update( GameTime gameTime )
    {
      animation.Update( gameTime );
      base.Update( gameTime );
    }

    protected void DoClick()
    {
      if( OnClick != null )
        OnClick( this, EventArgs.Empty );
    }

    protected bool IntersectWith( Vector2 position )
    {
      // A 2x2 rectangle around the point lets a touch that lies exactly on the button's edge still
      // count as a hit.
      Rectangle pos = new Rectangle( (int)position.X - 1, (int)position.Y - 1, 2,2 );
      
      return Bounds.Intersects( pos );
    }

    protected Rectangle ButtonSourceRect( bool enabled, bool down )
    {
      // Rows are normal (0), pressed (1) and disabled (2). With 200x120 cells, a disabled Collect
      // button reads (200,240,200,120), and a pressed button of another type reads
      // (0,120,200,120).
      Rectangle rect = new Rectangle( ButtonType == LadderButtonType.Collect ? itemWidth : 0, 0, itemWidth, itemHeight );
      
      if( !enabled )
        rect.Offset( 0, itemHeight * 2 );
      else
      if( down )
        rect.Offset( 0, itemHeight );

      return rect;
    }

    protected Rectangle ShineRect 
    {
      get
      {
        // The shine image sits in the fourth row, at y = itemHeight * 3, in the same column as the
        // face.
        return new Rectangle( ButtonType == LadderButtonType.Collect ? itemWidth : 0, itemHeight*3, itemWidth, itemHeight );
      }
    }
  }
}
