// Replacement written for this project: the framework's animations, which are not to be had.
using System;
using Microsoft.Xna.Framework;

namespace RENNONEX.Core.Animation
{
    /// <summary>
    /// Position runs from 0 to 1 over the time (direction 1) or from 1 to 0 (direction -1).
    /// </summary>
    public class TimeBasedAnimation
    {
        private TimeSpan time;
        private TimeSpan elapsed;

        public bool Enabled { get; private set; }
        public int Direction { get; private set; } = 1;
        public float Position { get; private set; }

        public void Start(TimeSpan time, int direction)
        {
            this.time = time;
            elapsed = TimeSpan.Zero;
            Direction = direction;
            Position = direction > 0 ? 0f : 1f;
            Enabled = true;
        }

        public void Stop()
        {
            Enabled = false;
        }

        public void Update(GameTime gameTime)
        {
            if (!Enabled)
                return;
            elapsed += gameTime.ElapsedGameTime;
            float progress = time > TimeSpan.Zero ? MathHelper.Clamp((float)(elapsed.TotalMilliseconds / time.TotalMilliseconds), 0f, 1f) : 1f;
            Position = Direction > 0 ? progress : 1f - progress;
            if (progress >= 1f)
                Enabled = false;
        }
    }

    /// <summary>
    /// A short stretch of a button after a tap; OnClick is raised when it ends.
    /// </summary>
    public class ButtonStretchAnimation
    {
        private const int stretch = 8;
        private TimeBasedAnimation state = new TimeBasedAnimation();

        public event EventHandler OnClick;

        public bool Enabled
        {
            get { return state.Enabled; }
        }

        public bool StateEnabled
        {
            get { return state.Enabled; }
        }

        /// <summary>
        /// Runs from 1 down to 0 while the stretch lasts.
        /// </summary>
        public float StatePosition
        {
            get { return state.Position; }
        }

        public void Start()
        {
            state.Start(TimeSpan.FromMilliseconds(150), -1);
        }

        public void Update(GameTime gameTime)
        {
            if (!state.Enabled)
                return;
            state.Update(gameTime);
            if (!state.Enabled && OnClick != null)
                OnClick(this, EventArgs.Empty);
        }

        public Rectangle StretchedRect(Rectangle rect)
        {
            if (state.Enabled)
            {
                int size = (int)(stretch * MathF.Sin(MathF.PI * state.Position));
                rect.Inflate(size, size / 2);
            }
            return rect;
        }
    }
}
