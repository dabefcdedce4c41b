/*
 * Two frame-animation bases. Animation is a widget that turns the seconds since it was enabled
 * into a frame index. It calls the UpdateAnimation hook when that index changes and DrawAnimation
 * while it is enabled, and it can end itself after one cycle or on a chosen frame. SlotAnimation
 * is a plain object that its owner updates and draws. It steps one frame per fixed interval after
 * an optional start delay, jumps back to LoopAt with an optional pause, and raises OnFinished when
 * a non-looping run ends.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using RENNONEX.Core;
using RENNONEX.Core.Widgets;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Interfaces;

namespace Take5.Objects
{
    public class Animation : Widget
    {
        private bool enabled;
        private int animationFrameCount;
        private int animationFramesPerSecond;
        /// <summary>
        /// Current frame, or -1 when no frame has been reached since enabling; Draw skips drawing
        /// while it is negative.
        /// </summary>
        internal int animationIndex;
        private int totalAnimationFrames;

        private int stopAtIndex;
        private bool stoppingAt;

        float time = 0;

        private AnimationType animationType = AnimationType.Loop;


        public int AnimationFrameCount
        {
            get { return this.animationFrameCount; }
            set { this.animationFrameCount = value; }
        }

        public int AnimationFramesPerSecond
        {
            get { return this.animationFramesPerSecond; }
            set { this.animationFramesPerSecond = value; }
        }



        public AnimationType AnimationType
        {
            get { return this.animationType; }
            set { this.animationType = value; }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            // Resets playback only on an actual change. Enabling therefore restarts at frame -1
            // and time zero and drops any pending StopAt, while assigning the same value leaves
            // playback alone.
            set
            {
                if (enabled != value)
                {
                    this.enabled = value;
                    this.totalAnimationFrames = 0;
                    this.animationIndex = -1;

                    this.stopAtIndex = 0;
                    this.stoppingAt = false;

                    this.time = 0;


                }
            }
        }

        public int X { get; set; }
        public int Y { get; set; }

        public Animation(IWidgetManager manager, IWidget parent): base(manager, parent)
        {

        }

        /// <summary>
        /// The index comes from total elapsed time rather than a per-call count, so a long frame
        /// jumps straight to the right frame. AnimationFrameCount must be nonzero while enabled,
        /// because it is an integer divisor.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (this.Enabled)
            {
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;
                int animationLastIndex = this.animationIndex;
                // Example: after 1.25 s at 12 fps, 15 frames have passed; with 10 frames the index
                // is 15 % 10 = 5.
                this.animationIndex = (int)(time * this.animationFramesPerSecond) % this.animationFrameCount;
                this.totalAnimationFrames += (int)(time * this.animationFramesPerSecond / this.AnimationFrameCount);

                if (this.animationType == AnimationType.Once)
                {

                    // A once-through run has wrapped when the index falls below the previous one,
                    // for example 9 then 1 with 10 frames. The first Update compares against -1,
                    // so it never ends the run. Setting Enabled false here runs the setter's
                    // reset.
                    this.Enabled = (animationLastIndex <= this.animationIndex);
                    if (!this.Enabled)
                    {
                        // The hook is handed AnimationFrameCount, one past the last valid frame,
                        // as the end-of-run value.
                        this.animationIndex = this.AnimationFrameCount;
                        this.UpdateAnimation(gameTime, this.animationIndex);
                    }
                }

                if (this.stoppingAt)
                {
                    // Stops at the first Update whose index equals the target frame, and stays on it.
                    int stopIndex = this.stopAtIndex;
                    this.Enabled = (this.animationIndex != stopIndex);
                    if (!this.Enabled)
                        this.animationIndex = stopIndex;
                }

                // Right after enabling, the previous index is -1, so the first Update always
                // reaches the hook.
                if (animationLastIndex != this.animationIndex)
                    this.UpdateAnimation(gameTime, this.animationIndex);
            }
            base.Update(gameTime);
        }


        public override void Draw(SpriteBatch spriteBatch)
        {

            if ((this.enabled) && (this.animationIndex >= 0))
            {
                this.DrawAnimation(spriteBatch);
            }
            base.Draw(spriteBatch);
        }



        protected virtual void UpdateAnimation(GameTime gameTime, int animationFrame)
        {
        }

        protected virtual void DrawAnimation(SpriteBatch spriteBatch)
        {

        }

        /// <summary>
        /// Only arms the stop; Update ends playback on the first call whose index equals the
        /// target, and re-enabling clears it.
        /// </summary>
        public void StopAt(int animationIndex)
        {
            this.stoppingAt = true;
            this.stopAtIndex = animationIndex;
        }
    }


    /// <summary>
    /// The owner calls Update and Draw directly. The animation field means frames are still
    /// advancing, while enabled can stay true for one more Update after a non-looping run ends.
    /// </summary>
    public class SlotAnimation
    {
        internal int animationIndex;
        internal int animationFrameCount;
        internal int animationFramesPerSecond;
        internal float  elapsedTime;
        private bool enabled;
        internal bool isLoaded;
  

        private float scale = 1.0f;

        /// <summary>
        /// Added to the draw position by subclasses; see Scale.
        /// </summary>
        internal Vector2 scaleOffset = Vector2.Zero;

        /// <summary>
        /// loopwait pauses stepping, and SymbolMovieAnimation drawing, between loops; startWait
        /// delays the first frame.
        /// </summary>
        internal RENNONEX.Core.Timer.SimpleTimer loopwait = new RENNONEX.Core.Timer.SimpleTimer();
        internal RENNONEX.Core.Timer.SimpleTimer startWait = new RENNONEX.Core.Timer.SimpleTimer();

        private bool loop;
        internal bool animation;

        public int LoopAt;
        public TimeSpan LoopWait = TimeSpan.Zero;
        public TimeSpan StartDelay = TimeSpan.Zero;

        public int Width;
        public int Height;

        public int StartIndex;
        public float Rotation;

        public virtual bool Enabled
        {
            get { return this.enabled; }
            // On every change, on or off, this restarts at StartIndex with no elapsed time and
            // starts startWait if StartDelay is set.
            set
            {
                if (this.enabled != value)
                {
                    this.enabled = value;
                    this.animationIndex = StartIndex;
                    this.elapsedTime = 0;
                    this.loop = false;
                    this.animation = value;
                    if (StartDelay != TimeSpan.Zero)
                    {
                        startWait.Start(StartDelay);
                    }
                }
            }
        }

        public bool IsLoaded
        {
            get { return isLoaded; }
        }

        public int DrawOffsetX { get; set; }
        public int DrawOffsetY { get; set; }

        public AnimationType Type { get; set; }

        public bool IsAnimating
        {
            get { return this.animation; }
        }


        public float Scale
        {
            get { return scale; }
            // Width and Height must already be set, because the offset is computed only here.
            // Drawing scales from the top-left corner, so shifting by half the size difference
            // keeps the frame centred; both branches give the same value. Example: Width 100 at
            // scale 0.8 gives 50 - 40 = 10, and at 1.2 gives 50 - 60 = -10.
            set
            {
                if (scale != value)
                {
                    scale = value;
                    if (scale != 1.0f)
                    {

                        if (scale < 1.0f)
                        {
                            scaleOffset.X = (this.Width / 2) - (this.Width * this.Scale) / 2.0f;
                            scaleOffset.Y = (this.Height / 2) - (this.Height * this.Scale) / 2.0f;
                        }
                        else
                        {
                            scaleOffset.X = -((this.Width * this.Scale) / 2.0f) + this.Width / 2;
                            scaleOffset.Y = -((this.Height * this.Scale) / 2.0f) + this.Height / 2;
                        }

                    }
                    else
                    {
                        this.scaleOffset = Vector2.Zero;
                    }
                }
            }
        }


        public SlotAnimation(int frameCount)
        {
            animationFramesPerSecond = 12;
            animationFrameCount = frameCount;
            Type = AnimationType.Loop;
        }


        public event EventHandler OnFinished;

        /// <summary>
        /// The start delay is checked first, then the loop pause; either one returns before any
        /// time is counted.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (this.Enabled)
            {

                if (animation)
                {

                    if (StartDelay != TimeSpan.Zero)
                    {
                        this.startWait.Update(gameTime);
                        if (startWait.Enabled)
                            return;
                    }

                    loopwait.Update(gameTime);
                    if (loopwait.Enabled)
                        return;


                    elapsedTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    // This uses integer division, so at 12 fps a frame lasts 1000 / 12 = 83 ms.
                    // Resetting elapsedTime to zero below drops the time beyond that.
                    if (elapsedTime >= (1000 / animationFramesPerSecond))
                    {
                        animationIndex++;
                        // Reaching the last index ends the cycle on that same step, so a looping
                        // run jumps to LoopAt without showing it. Example: with 15 frames and
                        // LoopAt 3, index 14 becomes 3, so frame 13 is followed by frame 3.
                        if (animationIndex >= (animationFrameCount - 1))
                        {
                            if (this.Type == AnimationType.Loop)
                            {
                                if (!loop)
                                {
                                    loop = true;
                                }
                                if (loop)
                                {
                                    animationIndex = LoopAt;
                                    if (LoopWait > TimeSpan.Zero)
                                    {
                                        loopwait.Start(LoopWait);
                                    }
                                }
                                else
                                {
                                    animationIndex = 0;
                                }
                            }
                            else
                            {
                                // A non-looping run stays on its last index and raises OnFinished.
                                // The next Update then clears enabled directly, bypassing the
                                // setter so the index is not reset.
                                animation = false;
                                if (OnFinished != null)
                                    OnFinished(this, EventArgs.Empty);
                            }
                        }
                        elapsedTime = 0;

                    }
                }
                else
                    this.enabled = false;
            }
        }


        public virtual void LoadContent(ContentManager content)
        {
        }

        public virtual void ReleaseContent()
        {
            isLoaded = false;
        }

        public virtual void Draw(SpriteBatch spriteBatch, Vector2 drawPosition, bool batch)
        {

        }
    }
}
