/*
 * Places win animations on a 3 by 3 grid of reel lines and slots, using the SlotAnimation
 * instances held by a shared AnimationPlayer. Animate fills three layers per cell: main
 * animations, win-alert borders, and overlays. DrawOverlay paints the overlays in a single batch
 * of its own. For each cell, Draw paints the border, then the main animation, then the slot's
 * light if a main animation is enabled and the line's light for that slot is off. Cell positions
 * are computed at construction and again each time Enabled is set to true. Reset disables and
 * clears every cell, while StopAnimation only disables them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using RENNONEX.Core.Widgets;
using RENNONEX.Core.Interfaces;
using Take5.Logic;
using RENNONEX.Core.SpriteBatchExt;
using Take5.Reels;
using System.Runtime;

namespace Take5.Objects
{
  public class SlotAnimations : Widget
  {
    private AnimationPlayer aniPlayer;
    private List<SlotLine> slotLines;
    private Slotmachine slotmachine;
    private bool enabled;

    #region Property
    /// <summary>
    /// Throws InvalidCastException if Parent is not a Slotmachine.
    /// </summary>
    protected Slotmachine Slotmachine
    {
      get
      {
        return (Slotmachine)Parent;
      }
    }

    public bool Enabled
    {
      get
      {
        return enabled;
      }
      set
      {
        enabled = value;
        // Recomputing on enable picks up slot lines that have moved since the positions were last
        // computed.
        if( value )
          InitDrawPositions();
      }
    }
    #endregion

    /// <summary>
    /// Indexed [line, slot]. Because AnimationPlayer returns a single instance per type, the same
    /// instance can sit in several cells; it is then drawn at each of those positions, and
    /// disabling it disables it everywhere.
    /// </summary>
    private SlotAnimation[,] animations = new SlotAnimation[3, 3];
    private SlotAnimation[,] animationsOverlay = new SlotAnimation[3, 3];
    private SlotAnimation[,] borders = new SlotAnimation[3, 3];

    private Vector2[,] drawPositions = new Vector2[3,3];

    public SlotAnimations( IWidgetManager manager, IWidget parent, 
                          AnimationPlayer aniPlayer, List<SlotLine> slotLines, Slotmachine slotmachine ) : base( manager, parent )
    {

      this.aniPlayer = aniPlayer;
      this.slotLines = slotLines;
      this.slotmachine = slotmachine;

      InitDrawPositions();
     
    }

    public override void Draw( SpriteBatch spriteBatch )
    {
      if( Enabled )
      {
        for( int i = 0; i < 3; i++ ) // line
          for( int j = 0; j < 3; j++ ) // slot
          {
            #region Borders
            SlotAnimation ani = borders[i, j];
            if( ani != null && ani.Enabled )
            {
              Vector2 pos = drawPositions[i, j];
              // Passing true lets the animation open and close its own batch.
              ani.Draw( spriteBatch, pos, true );
            }
            #endregion

            #region Animations
            ani = animations[i, j];
            if( ani != null && ani.Enabled )
            {
              Vector2 pos = drawPositions[i, j];
              ani.Draw( spriteBatch, pos, true );
            }
            #endregion

            #region Edge Light
            if( ani != null && ani.Enabled && !slotLines[i].Light(j) )
              slotLines[i].DrawLight( spriteBatch, j, true );
            #endregion
          }
      }
    }

    public void DrawOverlay( SpriteBatch spriteBatch )
    {
      if( Enabled )
      {
        // All overlays share this one batch, so each is drawn with batch set to false.
        spriteBatch.Begin();
        try
        {

          for( int i = 0; i < 3; i++ ) // line
            for( int j = 0; j < 3; j++ ) // slot
            {
              SlotAnimation ani = animationsOverlay[i, j];
              if( ani != null && ani.Enabled )
              {
                Vector2 pos = drawPositions[i, j];
                ani.Draw( spriteBatch, pos, false );
              }
            }
        }
        finally
        {
          spriteBatch.End();
        }
      }
    }
    public void Animate( int line, int slot, SlotAnimationType aniType, bool overlay, bool winalert )
    {
      if( overlay )
      {
        animationsOverlay[line, slot] = aniPlayer.GetAnimation( aniType );
        // Enabled is set only when it is off, because setting it can restart an animation's
        // timers; SymbolWinAnimation, for example, restarts its blink.
        if( !animationsOverlay[line, slot].Enabled )
          animationsOverlay[line, slot].Enabled = true;
      }
      else
      {
        animations[line, slot] = aniPlayer.GetAnimation( aniType );
        if( !animations[line, slot].Enabled )
          animations[line, slot].Enabled = true;
        if( winalert )
        {
          borders[line, slot] = aniPlayer.GetAnimation( SlotAnimationType.WinalertBorder );
          if( !borders[line, slot].Enabled )
            borders[line, slot].Enabled = true;
        }
      }
    }

    public void Animate( PayLine winLine, bool feature )
    {
      int index = 0;
      int[,] map = new int[3, 3];
      // Cells holding 0 or -2 are skipped. A value above 1 selects the alert variant and also adds
      // the win-alert border.
      winLine.ToSlotMap( ref map, true, feature );
      for( int i = map.GetLowerBound( 0 ); i <= map.GetUpperBound( 0 ); i++ )
      {
        for( int j = map.GetLowerBound( 1 ); j <= map.GetUpperBound( 1 ); j++ )
        {
          if( map[i, j] != 0 && map[i, j] != -2 ) // not empty and not in feature game and feature active
          {
            SlotAnimationType aniType = AnimationHelper.WinPatternToType( winLine.Symbol( index ), map[i, j] > 1 );
            Animate( i, j, aniType, false, map[i,j] > 1 );
            slotLines[i].SetAnimation( j , true  ); // shake
            if( winLine.Line < 11 ) 
              index++;
          }
          if( winLine.Line == 11 ) //  colort line
            index++;
        }
      }
    }

    public void StopAnimation()
    {
      for( int i = 0; i < 3; i++ ) // line
        for( int j = 0; j < 3; j++ ) // slot
        {
          SlotAnimation ani = animations[i, j];
          if( ani != null )
            ani.Enabled = false;
          ani = animationsOverlay[i, j];
          if( ani != null )
            ani.Enabled = false;
          ani = borders[i, j];
          if( ani != null )
            ani.Enabled = false;
        }
    }

    public void Reset()
    {
      // Disabled first, so Draw and DrawOverlay skip the grid while it is cleared.
      Enabled = false;
      for( int i = 0; i < 3; i++ ) // line
        for( int j = 0; j < 3; j++ ) // slot
        {
          SlotAnimation ani = animations[i, j];
          if( ani != null )
          {
            ani.Enabled = false;
            animations[i, j] = null;
          }

          ani = animationsOverlay[i, j];
          if( ani != null )
          {
            ani.Enabled = false;
            animationsOverlay[i, j] = null;
          }

          ani = borders[i, j];
          if( ani != null )
          {
            ani.Enabled = false;
            borders[i, j] = null;
          }
        }
    }

    // Berechnung der Positionen aus der Lage der SlotLines
    protected void InitDrawPositions()
    {
      for( int i = 0; i < 3; i++ ) // line
      {
        // Each line starts at the Y of its slot 0 and steps down by ReelInfo.Height; with
        // SlotY(0)=100 and Height=120, slots sit at 100, 220 and 340.
        Vector2 pos = new Vector2( slotLines[i].SlotX, slotLines[i].SlotY( 0 ) );
        for( int j = 0; j < 3; j++ ) // slot
        {
          drawPositions[i, j] = pos;
          pos.Y += ReelInfo.Height;
        }
      }
    }

    protected Vector2 DrawPosition( Vector2 position )
    {
      return position;
    }


  }
}
