// Replacement written for this project: the framework's widget base class, which is not to be had.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using RENNONEX.Core.Interfaces;

namespace RENNONEX.Core.Widgets
{
    public enum WidgetState
    {
        Active,
        TransitionOn,
        TransitionOff,
        Hidden
    }

    /// <summary>
    /// A widget with a fade. Children are updated and drawn by their parent.
    /// </summary>
    public class Widget : IWidget
    {
        protected IWidgetManager manager;
        private bool manualLoadingNow;
        private float fade = 1f;
        private TimeSpan transitionTime;

        public IWidget Parent { get; private set; }
        public virtual Vector2 Position { get; set; }
        public bool Visible { get; set; } = true;
        public WidgetState State { get; private set; } = WidgetState.Active;

        /// <summary>
        /// A widget that loads its content only through ManualLoadContent.
        /// </summary>
        public bool ManualLoading { get; set; }

        public bool CanLoadContent
        {
            get { return !ManualLoading || manualLoadingNow; }
        }

        public Color FadeColor
        {
            get { return Color.White * fade; }
        }

        public event EventHandler AfterOutTransition;

        public Widget(IWidgetManager manager, IWidget parent)
        {
            this.manager = manager;
            this.Parent = parent;
            DoInitWidget();
        }

        public void ManualLoadContent(ContentManager content)
        {
            manualLoadingNow = true;
            try
            {
                LoadContent(content);
            }
            finally
            {
                manualLoadingNow = false;
            }
        }

        public virtual void LoadContent(ContentManager content)
        {
        }

        public virtual void UnLoadContent()
        {
        }

        /// <summary>
        /// Runs the fade of a transition.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (State != WidgetState.TransitionOn && State != WidgetState.TransitionOff)
                return;
            float step = transitionTime > TimeSpan.Zero ? (float)(gameTime.ElapsedGameTime.TotalMilliseconds / transitionTime.TotalMilliseconds) : 1f;
            if (State == WidgetState.TransitionOn)
            {
                fade = Math.Min(1f, fade + step);
                if (fade >= 1f)
                    State = WidgetState.Active;
            }
            else
            {
                fade = Math.Max(0f, fade - step);
                if (fade <= 0f)
                {
                    State = WidgetState.Hidden;
                    Visible = false;
                    DoAfterOutTransition();
                }
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }

        public virtual void HandleInput(TouchCollection touchState, List<GestureSample> gestures)
        {
        }

        public void FadeInTransition(TimeSpan time)
        {
            Visible = true;
            fade = 0f;
            transitionTime = time;
            State = WidgetState.TransitionOn;
        }

        public void FadeOutTransition(TimeSpan time)
        {
            transitionTime = time;
            State = WidgetState.TransitionOff;
        }

        protected virtual void DoAfterOutTransition()
        {
            if (AfterOutTransition != null)
                AfterOutTransition(this, EventArgs.Empty);
        }

        protected virtual void DoInitWidget()
        {
        }
    }
}
