// Replacement written for this project: the widget interfaces of the framework the game was
// written on, which is not to be had. Only the members the game calls.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace RENNONEX.Core.Interfaces
{
    public interface IWidget
    {
        void LoadContent(ContentManager content);
        void Update(GameTime gameTime);
        void Draw(SpriteBatch spriteBatch);
        void HandleInput(TouchCollection touchState, List<GestureSample> gestures);
    }

    public interface IWidgetManager
    {
        ContentManager ContentByName(string name);
        void CreateContent(string name, string rootDirectory);
        bool InGameLoading { get; set; }
        bool IsLowMemoryDevice { get; }
        SoundManager SoundManager { get; }
        ITimerController Timer { get; }
    }

    /// <summary>
    /// Named timers. CheckTimer is true while a timer is not running; CheckTimerState is true once
    /// it has run out (or SetTimerState marked it) until it is started again.
    /// </summary>
    public interface ITimerController
    {
        void AddTimer(string name, TimeSpan time);
        void StartTimer(string name, TimeSpan time);
        void StopTimer(string name);
        bool CheckTimer(string name);
        bool CheckTimerState(string name);
        void SetTimerState(string name);
    }
}
