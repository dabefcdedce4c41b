// Replacement written for this project: the framework's game bar, which is not to be had. It shows
// credits, win and bet as text.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Widgets;

namespace RENNONEX.UI
{
    public class SlotGameBar : Widget
    {
        /// <summary>
        /// A shown value that counts from its start to its target over a time.
        /// </summary>
        private class Counter
        {
            public int Start;
            public int Target;
            public TimeSpan Time;
            public TimeSpan Elapsed;

            public int Shown
            {
                get { return Elapsed >= Time ? Target : Start + (int)((Target - Start) * (Elapsed.TotalMilliseconds / Time.TotalMilliseconds)); }
            }

            public void Set(int value)
            {
                Start = Target = value;
                Time = Elapsed = TimeSpan.Zero;
            }

            public void Add(int value, TimeSpan time)
            {
                Start = Shown;
                Target += value;
                Time = time;
                Elapsed = TimeSpan.Zero;
            }
        }

        private SpriteFont font;
        private Counter punktespeicher = new Counter();
        private Counter punktegewinn = new Counter();

        public int Punktespeicher
        {
            get { return punktespeicher.Shown; }
            set { punktespeicher.Set(value); }
        }

        public int Punktegewinn
        {
            get { return punktegewinn.Shown; }
            set { punktegewinn.Set(value); }
        }

        public int Einsatz { get; set; }

        public bool InAnimation
        {
            get { return punktespeicher.Elapsed < punktespeicher.Time || punktegewinn.Elapsed < punktegewinn.Time; }
        }

        public SlotGameBar(IWidgetManager manager, IWidget parent) : base(manager, parent)
        {
            Position = new Vector2(126, 650);
        }

        public void AddPunktespeicher(int value, TimeSpan time)
        {
            punktespeicher.Add(value, time);
        }

        public void AddPunktegewinn(int value, TimeSpan time)
        {
            punktegewinn.Add(value, time);
        }

        public void AbortAnimation()
        {
            punktespeicher.Set(punktespeicher.Target);
            punktegewinn.Set(punktegewinn.Target);
        }

        public override void LoadContent(ContentManager content)
        {
            font = content.Load<SpriteFont>("Fonts/gamebar");
        }

        public override void Update(GameTime gameTime)
        {
            punktespeicher.Elapsed += gameTime.ElapsedGameTime;
            punktegewinn.Elapsed += gameTime.ElapsedGameTime;
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            SpriteBatchExtension.Begin(spriteBatch);
            try
            {
                spriteBatch.DrawString(font, "CREDITS " + Punktespeicher, Position, FadeColor);
                spriteBatch.DrawString(font, "WIN " + Punktegewinn, Position + new Vector2(400, 0), FadeColor);
                spriteBatch.DrawString(font, "BET " + Einsatz, Position + new Vector2(760, 0), FadeColor);
            }
            finally
            {
                spriteBatch.End();
            }
        }
    }
}
