/*
 * Runs a gamble ladder. It is a column of fourteen value rungs drawn from one texture, and the
 * current win sits on one rung that each Push moves up or down. Start maps a win to a rung. Update
 * then drives a small state machine (Switch, Playoff, Collect, GameOver, TopWin) whose timers
 * flash rungs and scroll the shared Slotmachine.Offset. Sounds and child widgets load on a
 * background thread through BeginLoading, guarded by the static IsLoading flag, and are released
 * once the title's fade-out ends. Callers learn outcomes through the OnStop, OnLose, AfterLose and
 * button events.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using RENNONEX.Core.Animation;
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Particles;
using RENNONEX.Core.RNG;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Timer;
using RENNONEX.Core.Widgets;
using Take5.Reels;

namespace Take5.Objects
{
    internal class Ladder : Widget
    {
        /// <summary>
        /// Set by BeginLoading and cleared at the end of ThreadLoadContent on the loader thread;
        /// volatile so the update thread sees that change. Being static, it is shared by every
        /// Ladder instance.
        /// </summary>
        public static volatile bool IsLoading;

        private Texture2D texture;
        private String textureName;
        /// <summary>
        /// A quarter of the texture width: the texture holds four columns, left normal, left hot,
        /// right normal and right hot.
        /// </summary>
        private Int32 itemWidth;
        private Vector2 position;
        private Boolean active;
        private LadderState ladderState;

        /// <summary>
        /// Chooses the value table, the texture column pair and the start position.
        /// </summary>
        private Boolean left = true;
        private LadderTitel titel;
        private LadderItemList items = new LadderItemList();
        /// <summary>
        /// Rung holding the current win; index 0 is the top rung and items.Count - 1 the bottom
        /// rung, worth 0.
        /// </summary>
        private Int32 selectedIndex;
        /// <summary>
        /// switchFirstIndex is the rung a win moves to and switchLastIndex the rung a loss moves
        /// to; switchIndex alternates between them for the flashing display.
        /// </summary>
        private Int32 switchIndex;
        private Int32 switchFirstIndex;
        private Int32 switchLastIndex;
        /// <summary>
        /// Name of the play-off sound last started; Play_PlayOff alternates between two names
        /// loaded from the same asset.
        /// </summary>
        private String playoff_asset = "";
        private Int32 playoffIndex;
        /// <summary>
        /// Filled once by InitChances with 100 entries, 40 of them 1; CheckChance draws one entry
        /// on every Push.
        /// </summary>
        private List<Int32> chanceList = new List<Int32>();

        private SimpleTimer timerSwitch = new SimpleTimer();
        private TimeSpan switchInterval = TimeSpan.FromMilliseconds(220);
        private SimpleTimer timerPlayoff = new SimpleTimer();
        private TimeSpan playoffInterval = TimeSpan.FromMilliseconds(20);
        private SimpleTimer timerState = new SimpleTimer();
        /// <summary>
        /// Runs for 80 ms after each Push; Push ignores calls while it runs.
        /// </summary>
        private SimpleTimer timerClick = new SimpleTimer();
 

        private TimeBasedAnimation timerScroll = new TimeBasedAnimation();
        /// <summary>
        /// Target for Slotmachine.Offset.Y; ScrollTo restarts the animation only when this changes.
        /// </summary>
        private Int32 destScrollY;
        private Int32 punkte;
        /// <summary>
        /// True only between Start and the next CalculateSwitchIndexes call. This makes the first
        /// loss target from a low rung the next rung down rather than the bottom rung.
        /// </summary>
        private Boolean start;

        private LadderButton btnCollect;
        private LadderButton btnGamble;

        private ParticleFireWorks fireworks;

        public Boolean GameWon;

        #region Properties

        public Boolean Active
        {
            get { return active; }
        }

        public override Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Int32 Punkte
        {
            get { return punkte; }
        }

        public Boolean CanCollect
        {
            get
            {
                if (IsLoading)
                    return false;

                if (GameOver)
                    return false;

                if (ladderState == LadderState.Collect)
                    return false;

                return true;
            }
        }

        public Boolean GameOver
        {
            get
            {
                return ladderState == LadderState.GameOver;
            }
        }

        #endregion

        #region Events

        public event EventHandler OnStop;
        public event EventHandler OnLose;
        public event EventHandler AfterLose;
        public event EventHandler OnGambleButtonClick;
        public event EventHandler OnCollectButtonClick;

        #endregion

        /// <summary>
        /// Places the ladder at x 26 (left) or 1012 (right), 751 above the origin, and creates a
        /// hidden title and hidden buttons; their content is loaded later by ThreadLoadContent.
        /// </summary>
        public Ladder(IWidgetManager manager, IWidget parent, String textureName, Boolean left, ParticleFireWorks fireworks)
            : base(manager, parent)
        {
            this.textureName = textureName;
            this.left = left;

            position = left ? new Vector2(26, -751) : new Vector2(1012, -751);

            titel = new LadderTitel(manager, this);
            titel.Position = new Vector2(416, 83);
            titel.AfterOutTransition += titel_AfterOutTransition;
            titel.Visible = false;

            btnCollect = new LadderButton(manager, this);
            btnCollect.ButtonType = LadderButtonType.Collect;
            btnCollect.Position = new Vector2(662, 430);
            btnCollect.OnClick += BtnCollect_OnClick;
            btnCollect.Visible = false;

            btnGamble = new LadderButton(manager, this);
            btnGamble.ButtonType = LadderButtonType.Gamble;
            btnGamble.Position = new Vector2(330, 430);
            btnGamble.OnClick += btnGamble_OnClick;
            btnGamble.Visible = false;

            this.fireworks = fireworks;

            InitChances();
        }

        /// <summary>
        /// Subscribed to the title's AfterOutTransition. Update reaches it by calling
        /// FadeOutControls in the GameOver and Collect states. It raises AfterLose or
        /// OnCollectButtonClick to match the state, then resets the ladder and unloads its content.
        /// In GameOver, Stop's guard skips the reset; Push has already cleared active and punkte on
        /// that path.
        /// </summary>
        private void titel_AfterOutTransition(object sender, EventArgs e)
        {
            switch (ladderState)
            {
                case LadderState.GameOver:
                    if (AfterLose != null)
                        AfterLose(this, EventArgs.Empty);
                    break;
                case LadderState.Collect:
                    if (OnCollectButtonClick != null)
                        OnCollectButtonClick(this, EventArgs.Empty);
                    break;
            }

            this.Stop();
            ReleaseContent();
        }

        private void BtnCollect_OnClick(object sender, EventArgs e)
        {
            DoCollect();
        }

        private void btnGamble_OnClick(object sender, EventArgs e)
        {
            if (OnGambleButtonClick != null)
                OnGambleButtonClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Locks the ladder in Collect, lights only the current rung and starts a 600 ms timer.
        /// When the timer ends, Update fades out the controls, and the title's fade-out handler
        /// then raises OnCollectButtonClick.
        /// </summary>
        private void DoCollect()
        {
            manager.SoundManager.PlayMusic("ladder_collect", false);

            ladderState = LadderState.Collect;
            ResetHot();
            items[selectedIndex].Hot = true;

            timerState.Start(TimeSpan.FromMilliseconds(600));
        }

        /// <summary>
        /// Must run before Draw and Push, since InitItems builds the rungs from the texture width.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            this.texture = content.Load<Texture2D>(textureName);
            this.itemWidth = texture.Width / 4;

            InitItems();

            base.LoadContent(content);
        }

        public override void UnLoadContent()
        {
            texture = null;

            base.UnLoadContent();
        }

        /// <summary>
        /// Draws the title and buttons, then every rung stacked top to bottom from Position shifted
        /// by Slotmachine.Offset, using the hot or the normal source rectangle. The finally block
        /// ends the batch even if a draw call throws.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (titel.Visible)
                titel.Draw(spriteBatch);

            if (btnGamble.Visible)
                btnGamble.Draw(spriteBatch);

            if (btnGamble.Visible)
                btnCollect.Draw(spriteBatch);

            SpriteBatchExtension.Begin(spriteBatch);

            try
            {
                Int32 y = 0;

                foreach (LadderItem li in items)
                {
                    spriteBatch.Draw(
                        texture,
                        Position + new Vector2(0, y) + Slotmachine.Offset,
                        li.Hot ? li.SourceRectHot : li.SourceRect,
                        FadeColor);

                    y += li.Height;
                }
            }
            finally
            {
                spriteBatch.End();
            }
        }

        public override void Update(GameTime gameTime)
        {
            titel.Update(gameTime);

            UpdateScroll(gameTime);

            timerClick.Update(gameTime);

            btnCollect.Update(gameTime);
            // Collect is enabled only while nothing loads, the game is not lost and no collect is
            // under way; gamble is additionally disabled after the top win.
            btnCollect.Enabled = !IsLoading && CanCollect && !GameOver && ladderState != LadderState.Collect;

            btnGamble.Enabled = !IsLoading && !GameOver && ladderState != LadderState.Collect && ladderState != LadderState.TopWin;
            btnGamble.Update(gameTime);

            switch (ladderState)
            {
                case LadderState.Playoff: UpdatePlayoffAnimation(gameTime); break;
                case LadderState.Switch: UpdateSwitching(gameTime); break;

                // Waits for the 1000 ms timer started by Push, then clears the highlights and
                // fades out, which leads to titel_AfterOutTransition.
                case LadderState.GameOver:
                    {
                        if (timerState.Enabled)
                        {
                            timerState.Update(gameTime);

                            if (!timerState.Enabled)
                            {
                                ResetHot();
                                FadeOutControls(TimeSpan.FromMilliseconds(200));
                            }
                        }
                        break;
                    }

                // Waits for DoCollect's 600 ms timer with the won rung still lit, then fades out.
                case LadderState.Collect:
                    {
                        if (timerState.Enabled)
                        {
                            timerState.Update(gameTime);

                            if (!timerState.Enabled)
                            {
                                FadeOutControls(TimeSpan.FromMilliseconds(200));
                            }
                        }

                        break;
                    }
            }

            base.Update(gameTime);
        }

        public override void HandleInput(TouchCollection touchState, List<GestureSample> gestures)
        {
            btnGamble.HandleInput(touchState, gestures);
            btnCollect.HandleInput(touchState, gestures);
        }


        protected void FadeInControls(TimeSpan time)
        {
            titel.FadeInTransition(time);
            btnCollect.FadeInTransition(time);
            btnGamble.FadeInTransition(time);

            fireworks.FadeInTransition(time);
        }

        protected void FadeOutControls(TimeSpan time)
        {
            titel.FadeOutTransition(time);
            btnCollect.FadeOutTransition(time);
            btnGamble.FadeOutTransition(time);

            fireworks.FadeOutTransition(time);
        }

        /// <summary>
        /// Begins a round: selects the lowest rung worth at least value, computes the move targets
        /// and enters Switch. It scrolls to 758 when the rung above is index 3 or less, to 398 for
        /// indices 4 to 7, and keeps the offset otherwise. Example: a left-ladder win of 15 selects
        /// index 11, so first is 10 and no scroll starts. punkte keeps the passed value, not the
        /// rung's value, until a Push changes it.
        /// </summary>
        public void Start(Int32 value)
        {
            start = true;

            punkte = value;
            selectedIndex = FindIndex(value);

            timerSwitch.Start(switchInterval);
            CalculateSwitchIndexes(ref switchFirstIndex, ref switchLastIndex);

            ladderState = LadderState.Switch;

            if (switchFirstIndex <= 3)
                ScrollTo(758);
            else if (switchFirstIndex < 8)
                ScrollTo(398);

            active = true;

            manager.SoundManager.PlayMusic("ladder_suspense", true);

            FadeInControls(TimeSpan.FromMilliseconds(200));
        }

        /// <summary>
        /// Resets the ladder and the shared offset to 0, then raises OnStop. It does nothing when
        /// inactive or in GameOver. It returns early while a scroll runs, so such a call is
        /// dropped, not deferred.
        /// </summary>
        public void Stop()
        {
            if (active && ladderState != LadderState.GameOver)
            {
                if (this.timerScroll.Enabled)
                    return;

                active = false;

                ladderState = LadderState.None;

                timerSwitch.Stop();
                timerPlayoff.Stop();

                punkte = 0;

                ResetHot();

                ScrollTo(0);

                fireworks.Stop();

                this.Stop_PlayOff();

                manager.SoundManager.StopMusic("ladder_suspense");


                if (OnStop != null)
                    OnStop(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resolves one gamble step. A winning draw or a play-off rung sends the win upward;
        /// otherwise it drops to switchLastIndex. Climbing from index 1 reaches the top rung
        /// (TopWin). From a play-off rung the win jumps up by a random count and lands either on
        /// another play-off rung, staying in Playoff, or on a number rung, returning to Switch. A
        /// normal climb moves to switchFirstIndex. A drop onto the last rung ends the game.
        /// </summary>
        public void Push()
        {
            // Pushes are ignored while inactive, while the offset scrolls and within 80 ms of the
            // previous push.
            if (!active)
                return;

            if (timerScroll.Enabled)
                return;

            if (timerClick.Enabled)
                return;

            // CheckChance runs first on every push; on a play-off rung its result does not matter,
            // because that rung always climbs.
            if (CheckChance() || items[selectedIndex].ItemType == LadderItemType.Playoff)
            {
                if (selectedIndex == 1) // Topgewinn erreicht
                {
                    selectedIndex = 0;

                    ResetHot();
                    items[0].Hot = true;

                    ladderState = LadderState.TopWin;

                    UpdatePunkte();

                    fireworks.Start();

                    titel.Start();

                    manager.SoundManager.StopMusic("ladder_suspense");
                    manager.SoundManager.PlaySong("ladder_win", false, .4f);
                }
                else if (items[selectedIndex].ItemType == LadderItemType.Playoff)
                {
                    // From index 8 the jump can land on index 4, the other play-off rung; from
                    // index 4 the upper argument of the draw is 4 instead of 5.
                    selectedIndex -= CasinoRNG.GetNumberRange(1, selectedIndex == 4?4:5);

                    timerPlayoff.Stop();
                    timerSwitch.Stop();

                    if (items[selectedIndex].ItemType == LadderItemType.Playoff)
                    {
                        timerPlayoff.Start(playoffInterval);

                        ladderState = LadderState.Playoff;

                        ResetHot();
                        items[selectedIndex].Hot = true;

                        // The scroll follows the rung reached: indices 7 and 8 scroll to 398,
                        // indices 3 and 4 to 758.
                        if (selectedIndex == 8 || selectedIndex == 7)
                            ScrollTo(398);

                        else if (selectedIndex == 4 || selectedIndex == 3)
                            ScrollTo(758);


                        manager.SoundManager.StopMusic("ladder_suspense");

                        this.Play_PlayOff();
                        
                        manager.SoundManager.PlayMusicNew("ladder_up");
                    }
                    else
                    {
                        timerSwitch.Start(switchInterval);
                        CalculateSwitchIndexes(ref switchFirstIndex, ref switchLastIndex);

                        ladderState = LadderState.Switch;

                        ResetHot();
                        items[selectedIndex].Hot = true;

                        UpdatePunkte();

                        this.Stop_PlayOff();

                        manager.SoundManager.PlayMusicNew("ladder_up");
                        manager.SoundManager.PlayMusic("ladder_suspense", true);
                    }
                }
                else
                {
                    // switchFirstIndex is the rung directly above, so a climb from index 9 lands
                    // on play-off rung 8.
                    selectedIndex = switchFirstIndex;

                    if (items[selectedIndex].ItemType == LadderItemType.Playoff)
                    {
                        timerPlayoff.Start(playoffInterval);

                        ladderState = LadderState.Playoff;

                        ResetHot();
                        items[selectedIndex].Hot = true;

                        if (selectedIndex == 8)
                            ScrollTo(398);

                        else if (selectedIndex == 4)
                            ScrollTo(758);


                        manager.SoundManager.StopMusic("ladder_suspense");

                        this.Play_PlayOff();

                        manager.SoundManager.PlayMusicNew("ladder_up");
                    }
                    else
                    {
                        timerPlayoff.Stop();
                        timerSwitch.Stop();

                        timerSwitch.Start(switchInterval);

                        ladderState = LadderState.Switch;

                        ResetHot();
                        items[selectedIndex].Hot = true;

                        // Targets are recalculated after selectedIndex has moved, so they describe
                        // the new rung.
                        CalculateSwitchIndexes(ref switchFirstIndex, ref switchLastIndex);

                        UpdatePunkte();

                        if (selectedIndex == 7)
                            ScrollTo(398);

                        if (selectedIndex == 3)
                            ScrollTo(758);

                        this.Stop_PlayOff();

                        manager.SoundManager.PlayMusicNew("ladder_up");
                        manager.SoundManager.PlayMusic("ladder_suspense", true);
                    }
                }
            }
            else
            {
                // Loss path: the win moves to switchLastIndex, which can be several rungs below;
                // from index 2 it is 5.
                ResetHot();
                selectedIndex = switchLastIndex;
                items[selectedIndex].Hot = true;

                // Reaching the bottom rung ends the game: punkte is cleared, OnLose fires and a
                // 1000 ms timer leads Update into the fade-out.
                if (selectedIndex == items.Count - 1)
                {
                    timerSwitch.Stop();
                    timerPlayoff.Stop();

                    ladderState = LadderState.GameOver;

                    active = false;

                    punkte = 0;

                    if (OnLose != null)
                        OnLose(this, EventArgs.Empty);

                    timerState.Start(TimeSpan.FromMilliseconds(1000));

                    manager.SoundManager.StopMusic("ladder_suspense");
                    manager.SoundManager.PlayMusic("ladder_loose", false);
                }
                else
                {
                    timerPlayoff.Stop();
                    timerSwitch.Start(switchInterval);

                    // down is set so that a first target on a play-off rung is moved one further
                    // up. Example: dropping to 5 gives first 4, a play-off rung, so first becomes
                    // 3.
                    CalculateSwitchIndexes(ref switchFirstIndex, ref switchLastIndex, true);

                    UpdatePunkte();

                    ladderState = LadderState.Switch;

                    // Moving down scrolls back: first target 7 or 8 scrolls to 0, 3 or 4 to 398.
                    if (switchFirstIndex == 8 || switchFirstIndex == 7)
                        ScrollTo(0);

                    else if (switchFirstIndex == 4 || switchFirstIndex == 3)
                        ScrollTo(398);

                    manager.SoundManager.PlayMusicNew("ladder_down");
                    manager.SoundManager.PlayMusic("ladder_suspense", true);
                }
            }

            timerClick.Start(TimeSpan.FromMilliseconds(80));
        }

        /// <summary>
        /// Returns the first rung from the top whose Value equals value, or -1 when no rung
        /// matches.
        /// </summary>
        public Int32 IndexOfValue(Int32 value)
        {
            for (Int32 i = 0; i < items.Count; i++)
            {
                if (items[i].Value == value)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Returns at once. IsLoading stays set until the thread finishes, and CanCollect and the
        /// button states read it in the meantime.
        /// </summary>
        public void BeginLoading()
        {
            Ladder.IsLoading = true;
            manager.InGameLoading = true;

            new Thread(ThreadLoadContent).Start();
        }

        /// <summary>
        /// Reverses ThreadLoadContent: removes each registered sound, unloads the child widgets and
        /// the ladder content manager, then forces a garbage collection.
        /// </summary>
        protected void ReleaseContent()
        {
            manager.SoundManager.RemoveMusic("ladder_collect");
            manager.SoundManager.RemoveMusic("ladder_down");
            manager.SoundManager.RemoveMusic("ladder_loose");
            manager.SoundManager.RemoveMusic("ladder_playoff");
            manager.SoundManager.RemoveMusic("ladder_playoff2");
            manager.SoundManager.RemoveMusic("ladder_suspense");
            manager.SoundManager.RemoveMusic("ladder_up");
            manager.SoundManager.RemoveSong("ladder_win");

            titel.UnLoadContent();
            fireworks.UnLoadContent();

            btnGamble.UnLoadContent();
            btnCollect.UnLoadContent();

            manager.ContentByName("ladder").Unload();

            System.GC.Collect();
        }

        /// <summary>
        /// Runs on the thread started by BeginLoading. ladder_playoff is registered twice, the
        /// second time as ladder_playoff2, for Play_PlayOff to alternate with. The flags are
        /// cleared only after every load has returned.
        /// </summary>
        protected void ThreadLoadContent()
        {
            var cm = manager.ContentByName("ladder");

            manager.SoundManager.LoadMusic(cm, "Sounds/Ladder/ladder_collect");
            manager.SoundManager.LoadMusic(cm, "Sounds/Ladder/ladder_down");
            manager.SoundManager.LoadMusic(cm, "Sounds/Ladder/ladder_loose");
            manager.SoundManager.LoadMusic(cm, "Sounds/Ladder/ladder_playoff");
            manager.SoundManager.LoadMusic(cm, "Sounds/Ladder/ladder_playoff", "ladder_playoff2");
            manager.SoundManager.LoadMusic(cm, "Sounds/Ladder/ladder_suspense");
            manager.SoundManager.LoadMusic(cm, "Sounds/Ladder/ladder_up");
            manager.SoundManager.LoadSong(cm, "Sounds/Ladder/ladder_win"); 

            fireworks.LoadContent(cm);

            titel.LoadContent(cm);

            btnCollect.LoadContent(cm);
            btnGamble.LoadContent(cm);

            manager.InGameLoading = false;
            Ladder.IsLoading = false;
        }

        /// <summary>
        /// Builds the rungs top to bottom: -2 and -1 mark play-off rungs (indices 4 and 8), all
        /// other values become number rungs. Each source rectangle starts at the running sum of
        /// heights, so rungs are packed vertically in the texture. Example: index 2 starts at y 255
        /// (134 + 121) with height 107.
        /// </summary>
        protected void InitItems()
        {
            Int32[] valuesLeft = { 6000, 3000, 1500, 750, -2, 500, 250, 120, -1, 80, 40, 20, 10, 0 };

            Int32[] valuesRight = { 12000, 9600, 7200, 4800, -2, 3600, 2400, 1200, -1, 800, 400, 200, 100, 0 };

            Int32[] itemHeights = { 134, 121, 107, 107, 107, 92, 92, 88, 88, 88, 88, 88, 88, 55 };

            Int32[] values = left ? valuesLeft : valuesRight;


            Int32 y = 0;
            for (Int32 i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
            {
                LadderItem li = new LadderItem();

                if (values[i] >= 0)
                {
                    li.Value = values[i];
                    li.ItemType = LadderItemType.Number;
                }
                else if (values[i] < 0)
                {
                    li.ItemType = LadderItemType.Playoff;
                }

                li.Hot = false;
                li.SourceRect = new Rectangle((left ? 0 : 2) * itemWidth, y, itemWidth, itemHeights[i]);
                li.SourceRectHot = new Rectangle((left ? 1 : 3) * itemWidth, y, itemWidth, itemHeights[i]);
                li.Height = itemHeights[i];

                items.Add(li);

                y += itemHeights[i];
            }
        }

        /// <summary>
        /// Flashes the rungs 1 to 4 above a play-off rung in turn: playoffIndex runs -1, -2, -3, -4,
        /// then wraps to -1, every 20 ms. selectedIndex must be at least 4, which holds since
        /// play-off rungs sit at 4 and 8.
        /// </summary>
        protected void UpdatePlayoffAnimation(GameTime gameTime)
        {
            timerPlayoff.Update(gameTime);

            if (!timerPlayoff.Enabled)
            {
                playoffIndex--;

                if (playoffIndex < -4)
                    playoffIndex = -1;

                ResetHot();
                items[selectedIndex].Hot = true;
                items[selectedIndex + playoffIndex].Hot = true;

                timerPlayoff.Start(playoffInterval);
            }
        }

        /// <summary>
        /// Every 220 ms lights the current rung plus one target, alternating between
        /// switchFirstIndex and switchLastIndex. If switchIndex matches neither, the next tick
        /// picks switchFirstIndex.
        /// </summary>
        protected void UpdateSwitching(GameTime gameTime)
        {
            timerSwitch.Update(gameTime);

            if (!timerSwitch.Enabled)
            {
                if (switchIndex == switchFirstIndex)
                    switchIndex = switchLastIndex;
                else
                    switchIndex = switchFirstIndex;

                ResetHot();
                items[selectedIndex].Hot = true;
                items[switchIndex].Hot = true;

                timerSwitch.Start(switchInterval);
            }
        }

        protected void ResetHot()
        {
            foreach (LadderItem li in items)
                li.Hot = false;
        }

        /// <summary>
        /// first is the rung above, moved one further up when down is set and that rung is a
        /// play-off rung. last is the rung below, or two below when that rung is not a number rung.
        /// last is then overridden: beyond index 8, except right after Start, it is the bottom
        /// rung; under index 4 it is 5; under index 7 it is 9. Example: from index 5, first is 4
        /// and last is 9.
        /// </summary>
        protected void CalculateSwitchIndexes(ref Int32 first, ref Int32 last, Boolean down = false)
        {
            first = selectedIndex - 1;

            if (down && items[first].ItemType == LadderItemType.Playoff)
                first--;

            Int32 tmpLast = selectedIndex + 1;
            if (tmpLast > items.Count - 1)
                tmpLast = items.Count - 1;

            if (items[tmpLast].ItemType != LadderItemType.Number)
                tmpLast++;

            if (selectedIndex > 8 && !start)
                tmpLast = items.Count - 1;

            else if (selectedIndex < 4)
                tmpLast = 5;

            else if (selectedIndex < 7)
                tmpLast = 9;


            last = tmpLast;

            start = false;
        }

        /// <summary>
        /// Scans from the bottom and returns the lowest rung whose Value is at least value.
        /// Example: on the left ladder with value 15, 0 and 10 are too small and 20 at index 11
        /// matches. With no match it returns items.Count - 2, the rung just above the bottom.
        /// </summary>
        protected Int32 FindIndex(Int32 value)
        {
            for (Int32 i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].Value >= value)
                    return i;
            }

            return items.Count - 2;
        }

        /// <summary>
        /// Starts a 500 ms animation only when the target changes, so repeated calls with the same
        /// y do not restart it.
        /// </summary>
        protected void ScrollTo(Int32 y)
        {
            if (destScrollY != y)
            {
                this.destScrollY = y;
                timerScroll.Start(TimeSpan.FromMilliseconds(500), 1);
            }
        }

        /// <summary>
        /// Each frame eases the shared Slotmachine.Offset.Y toward destScrollY with SmoothStep,
        /// starting from the current offset rather than a fixed origin. When the animation ends, it
        /// snaps exactly to the target.
        /// </summary>
        protected void UpdateScroll(GameTime gameTime)
        {
            if (timerScroll.Enabled)
            {
                timerScroll.Update(gameTime);

                if (!timerScroll.Enabled)
                    Slotmachine.Offset = new Vector2(0, destScrollY);

                else
                    Slotmachine.Offset = new Vector2(0, MathHelper.SmoothStep(Slotmachine.Offset.Y, destScrollY, timerScroll.Position));
            }
        }

        /// <summary>
        /// Play-off rungs carry no value, so while one is selected punkte keeps the value of the
        /// last number rung.
        /// </summary>
        protected void UpdatePunkte()
        {
            if (items[selectedIndex].ItemType == LadderItemType.Number)
                punkte = items[selectedIndex].Value;
        }

        /// <summary>
        /// Stops the previous play-off sound and starts the other of the two names, so back-to-back
        /// play-offs alternate. The first call, before any name has been chosen, only starts
        /// ladder_playoff.
        /// </summary>
        protected void Play_PlayOff()
        {
            if (playoff_asset == "")
            {
                playoff_asset = "ladder_playoff";

                manager.SoundManager.PlayMusic(playoff_asset, false);
            }
            else 
            {
                manager.SoundManager.StopMusic(playoff_asset);

                if (playoff_asset == "ladder_playoff")
                    playoff_asset = "ladder_playoff2";

                else
                    playoff_asset = "ladder_playoff";

                manager.SoundManager.PlayMusic(playoff_asset, false);
            }
        }

        protected void Stop_PlayOff()
        {
            manager.SoundManager.StopMusic(playoff_asset);
        }

        /// <summary>
        /// Builds 60 zeros followed by 40 ones, then shuffles them in place with a Fisher–Yates
        /// pass from the end.
        /// </summary>
        protected void InitChances()
        {
            // Die Chancen 40:60 

            for (Int32 i = 1; i <= 60; i++)
                chanceList.Add(0);

            for (Int32 i = 1; i <= 40; i++)
                chanceList.Add(1);

            // Die Liste durchmischen

            var n = chanceList.Count;

            while (n > 1)
            {
                n--;

                Int32 k = CasinoRNG.GetNumberRange(0, n + 1); 

                Int32 value = chanceList[k];
                chanceList[k] = chanceList[n];
                chanceList[n] = value;
            }
        }

        /// <summary>
        /// Returns true when the drawn entry is 1. The list is never reshuffled, so every draw is
        /// taken from the same fixed 100 entries, 40 of which are 1.
        /// </summary>
        protected Boolean CheckChance()
        {
            Int32 index = CasinoRNG.GetNumberRange(0, chanceList.Count); // Zufällige Zahl von 0 bis 99

            return chanceList[index] == 1;
        }
    }
}
