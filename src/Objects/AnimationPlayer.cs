/*
 * Keeps one SlotAnimation per slot animation type, all created when the player is built, and
 * controls which of them are loaded, updated and released. Callers queue types for playback with
 * AddAnimation or AddFromPayLines. StartLoading then loads content for the queued ones from the
 * "winanimation" content manager, and Update advances them. A static isLoading flag, shared by
 * every player, makes Update skip while that loading runs. LoadAll preloads the whole set except
 * on low-memory devices, and UnloadAnimations releases content only when the set was not fully
 * preloaded.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using RENNONEX.Core.Widgets;
using RENNONEX.Core.Interfaces;
using Take5.Logic;
using Take5.Reels;
using RENNONEX.Core;
using RENNONEX.Core.Timer;

namespace Take5.Objects
{
  public class AnimationPlayer : Widget
  {

    private bool allLoaded = false;
    /// <summary>
    /// Static, so a load started by any player pauses Update in all of them; StartLoading sets it
    /// before its loop and clears it after.
    /// </summary>
    private static bool isLoading = false;

    /// <summary>
    /// Indexed by (int)SlotAnimationType, so type values must lie in 0..8; any other value makes
    /// GetAnimation throw IndexOutOfRangeException.
    /// </summary>
    private SlotAnimation[] animations = new SlotAnimation[9];
    private List<SlotAnimation> updateList = new List<SlotAnimation>( );
    /// <summary>
    /// Consumed front to back by LoadNextFromLoadList; entries loaded by another path are removed
    /// through RemoveFromLoadList.
    /// </summary>
    private List<SlotAnimation> loadList = new List<SlotAnimation>( );

    public int Multiplier = 1;

    public AnimationPlayer( IWidgetManager manager, IWidget parent  ) : base( manager, parent )
    {
      CreateAnimations();
    }

    public override void Update( GameTime gameTime )
    {
      if( isLoading )
        return;

      foreach( SlotAnimation ani in updateList )
      {
        if( ani.Enabled )
          ani.Update( gameTime );
      }
    }

    public override void  UnLoadContent()
    {
      UnloadAnimations();
      base.UnLoadContent();
    }

    public void AddAnimation( SlotAnimationType aniType )
    {
      SlotAnimation ani = GetAnimation( aniType );
      // Several pay lines can map to the same type, and the Contains check keeps that animation
      // from being updated twice per frame.
      if( !updateList.Contains( ani ) )
        updateList.Add( ani );
    }

    public void AddFromPayLines( PayLines lines, Slotmachine slotmachine )
    {
      List<SlotAnimationType> animationList = new List<SlotAnimationType>();
      lines.ToAnimationList( animationList, slotmachine );
      foreach( SlotAnimationType ani in animationList )
      {
        AddAnimation( ani );
      }
    }

    public SlotAnimation GetAnimation( SlotAnimationType aniType )
    {
      return animations[(int)aniType];
    }

    public void StartLoading()
    {
      // Skipped after LoadAll has run, because every animation is then loaded, and skipped when
      // nothing is queued.
      if( !allLoaded && updateList.Count > 0 )
      {
        isLoading = true;
        foreach( SlotAnimation ani in updateList )
        {
          if( !ani.isLoaded )
          {
            ani.LoadContent( manager.ContentByName( "winanimation" ) );
            RemoveFromLoadList( ani );
          }
        }
        isLoading = false;
      }
    }

    public void LoadAnimationDirect( SlotAnimationType aniType )
    {
      SlotAnimation ani = GetAnimation( aniType );
      if( !ani.isLoaded )
      {
        ani.LoadContent( manager.ContentByName( "winanimation" ) );
        RemoveFromLoadList( ani );
      }

    }

    public void LoadAll()
    {
      // On low-memory devices nothing is preloaded and allLoaded stays false, so animations load
      // on demand and UnloadAnimations releases them again.
      if( manager.IsLowMemoryDevice )
        return;

      for( int i = animations.GetLowerBound( 0 ); i <= animations.GetUpperBound( 0 ); i++ )
        animations[i].LoadContent( manager.ContentByName( "winanimation" ) );

      allLoaded = true;
    }

    public void LoadNextFromLoadList()
    {
      if( loadList.Count > 0 )
      {
        int index = 0;
        SlotAnimation ani = loadList[index];
        if( !ani.IsLoaded)
          ani.LoadContent( manager.ContentByName( "winanimation" ) );
        // The head entry is dropped whether or not it needed loading, so each call shortens the
        // queue by exactly one.
        loadList.RemoveAt( index );
      }
    }

    public void UnloadAnimations()
    {
      foreach( SlotAnimation ani in updateList )
      {
        ani.Enabled = false;
        // When LoadAll has preloaded everything, content is kept so that later wins do not reload
        // it.
        if( manager.IsLowMemoryDevice && !allLoaded )
          ani.ReleaseContent();
      }
      updateList.Clear();
    }

    protected void CreateAnimations()
    {
      // Slot i gets the animation for type i, which matches the cast in GetAnimation.
      for( int i = animations.GetLowerBound( 0 ); i <= animations.GetUpperBound( 0 ); i++ )
        animations[i] = AnimationFactory.CreateAnimation( (SlotAnimationType)i, manager );

    }

    protected void RemoveFromLoadList( SlotAnimation animation )
    {
      if( loadList.Contains( animation ) )
        loadList.Remove( animation );
    }


  }
}
