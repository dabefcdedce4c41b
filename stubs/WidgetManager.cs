// Replacement written for this project: the framework's widget manager, which is not to be had.
// It holds the named content managers, the flags, the sound stand-in and the timers, and runs the
// root widget each frame.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Timer;

namespace RENNONEX.Core.Widgets
{
    public class WidgetManager : IWidgetManager
    {
        private IServiceProvider services;
        private Dictionary<string, ContentManager> contents = new Dictionary<string, ContentManager>();
        private TimerController timer = new TimerController();
        private const int mouseTouchId = 1;
        private bool mouseDown;

        public IWidget Root { get; set; }
        public bool InGameLoading { get; set; }
        public bool IsLowMemoryDevice { get; }
        public SoundManager SoundManager { get; } = new SoundManager();

        public ITimerController Timer
        {
            get { return timer; }
        }

        public WidgetManager(IServiceProvider services)
        {
            this.services = services;
        }

        public void CreateContent(string name, string rootDirectory)
        {
            contents[name] = new ContentManager(services, rootDirectory);
        }

        public ContentManager ContentByName(string name)
        {
            return contents[name];
        }

        /// <summary>
        /// Updates the timers, hands the touches and the read gestures to the root widget, then
        /// updates it. MonoGame's desktop build has no touch, so a mouse click becomes a touch
        /// pressed and released, and a tap.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            timer.Update(gameTime);
            List<TouchLocation> touches = new List<TouchLocation>(TouchPanel.GetState());
            List<GestureSample> gestures = new List<GestureSample>();
            while (TouchPanel.IsGestureAvailable)
                gestures.Add(TouchPanel.ReadGesture());
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            if (down != mouseDown)
            {
                Vector2 position = mouse.Position.ToVector2();
                touches.Add(new TouchLocation(mouseTouchId, down ? TouchLocationState.Pressed : TouchLocationState.Released, position));
                if (!down)
                    gestures.Add(new GestureSample(GestureType.Tap, gameTime.TotalGameTime, position, Vector2.Zero, Vector2.Zero, Vector2.Zero));
                mouseDown = down;
            }
            Root.HandleInput(new TouchCollection(touches.ToArray()), gestures);
            Root.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Root.Draw(spriteBatch);
        }
    }
}
