// Replacement written for this project: the framework's timers, which are not to be had.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RENNONEX.Core.Interfaces;

namespace RENNONEX.Core.Timer
{
    /// <summary>
    /// Runs once for the given time; Enabled while running.
    /// </summary>
    public class SimpleTimer
    {
        private TimeSpan remaining;

        public bool Enabled { get; private set; }

        /// <summary>
        /// True once the timer has run out, until it is started again.
        /// </summary>
        public bool RunOut { get; set; }

        public void Start(TimeSpan time)
        {
            remaining = time;
            Enabled = true;
            RunOut = false;
        }

        public void Stop()
        {
            Enabled = false;
        }

        public void Update(GameTime gameTime)
        {
            if (!Enabled)
                return;
            remaining -= gameTime.ElapsedGameTime;
            if (remaining <= TimeSpan.Zero)
            {
                Enabled = false;
                RunOut = true;
            }
        }
    }

    public class TimerController : ITimerController
    {
        private Dictionary<string, SimpleTimer> timers = new Dictionary<string, SimpleTimer>();

        /// <summary>
        /// Registers the timer; it runs only once StartTimer gives it its time.
        /// </summary>
        public void AddTimer(string name, TimeSpan time)
        {
            timers[name] = new SimpleTimer();
        }

        public void StartTimer(string name, TimeSpan time)
        {
            timers[name].Start(time);
        }

        public void StopTimer(string name)
        {
            timers[name].Stop();
        }

        public bool CheckTimer(string name)
        {
            return !timers[name].Enabled;
        }

        public bool CheckTimerState(string name)
        {
            return timers[name].RunOut;
        }

        public void SetTimerState(string name)
        {
            timers[name].Stop();
            timers[name].RunOut = true;
        }

        public void Update(GameTime gameTime)
        {
            foreach (SimpleTimer timer in timers.Values)
                timer.Update(gameTime);
        }
    }
}
