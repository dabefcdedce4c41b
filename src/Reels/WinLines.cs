/*
 * Shows the won pay lines one after another. PlayAnimation gathers the WinLine items of won lines
 * into drawList. Each tick of the "winline_duration" timer stops an earlier entry, advances
 * lineIndex, shows and starts the next entry and raises OnWinLineAnimation. After the first pass
 * it raises OnAnimationStartLoop and keeps cycling. OnAnimationFinished fires once, when the
 * finished timer set by PlayWinLineSound fires or AbortAnimation is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;

using RENNONEX.Core;
using RENNONEX.Core.Animation;
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Widgets;

using Take5.Objects;
using Take5.Logic;

namespace Take5.Reels
{
	public class WinLines: Widget
	{	

		#region private / protected

		/// <summary>
		/// Holds one WinLine per pay line, in pay-line order; drawList holds the subset that won.
		/// </summary>
		List<WinLine> items;
		List<WinLine> drawList;

		Slotmachine slotmachine;
		List<PayLine> winLines;
		PayLines payLines;
		SlotAnimations slotAnimator;

		/// <summary>
		/// Index into drawList of the line being shown; it is -1 before the first tick of a pass.
		/// </summary>
		int lineIndex;
		bool active;
		bool loop;
		bool noLooping;
		/// <summary>
		/// summary is set by the first UpdateAnimation after looping starts, which rewinds
		/// lineIndex once.
		/// </summary>
		bool summary;
		bool finished;
		bool aborted;
		/// <summary>
		/// abortFinished limits the finished handling to one run per PlayAnimation.
		/// </summary>
		bool abortFinished;

		const string timerName = "winline_duration";
		const string timerFinished = "winline_finished";

		WinSound winSound;


		protected ITimerController Timers
		{
			get { return manager.Timer; }
		}

		#endregion
	
		internal Slotmachine slotMachine;
		internal Texture2D textureLight;
		public bool Feature
		{
			get;
			set;
		}

		/// <summary>
		/// parent must be a Slotmachine, or the cast below throws.
		/// </summary>
		public WinLines(IWidgetManager manager, IWidget parent, PayLines payLines, SlotAnimations slotAnimator, Slotmachine slotmachine):base(manager, parent)
			
		{
			this.slotAnimator = slotAnimator;

			this.slotMachine = slotmachine;
			this.items = new List<WinLine>();
			this.drawList = new List<WinLine> ();

			this.payLines = payLines;
			this.slotmachine = (Slotmachine)parent;

		    Timers.AddTimer(timerName, TimeSpan.FromSeconds(1d));
			Timers.AddTimer(timerFinished, TimeSpan.Zero);

			InitWinLines (payLines, slotmachine.SlotLines);


			winSound = new WinSound(manager);

			ManualLoading = true;
		}


		bool isLoading = false;
	
		public override void Update (GameTime gameTime)
		{
			if (isLoading)
				return;

			if (active) {
				foreach (WinLine line in drawList) {
					line.Update (gameTime);
				}

				winSound.Update (gameTime);

				// Either the finished timer or an abort ends the run. On abort the finished
				// timer's state is set as well, and the tick returns without stepping lines.
				if (Timers.CheckTimerState (timerFinished) || aborted) {
					if (!abortFinished) {
						if (aborted)
							Timers.SetTimerState (timerFinished);
						aborted = false;
						abortFinished = true;
						DoAnimationFinished ();
						return;
					}
				}


				if (Timers.CheckTimer (timerName)) {

					if (loop && noLooping)
						return;

					// Stops the entry before the current one, then advances the index.
					if ((lineIndex - 1) >=0) {
						drawList [lineIndex - 1].Stop ();
					}

					lineIndex++;

					if (loop && lineIndex >= drawList.Count) {
						lineIndex = -1;
					}



					// Only the first pass gets here, because loop mode has already rewound the
					// index. drawList must not be empty, since this reads drawList[0].
					if (lineIndex >= drawList.Count) {
						lineIndex = -1;
						drawList [0].Start ();
						loop = true;

						DoAnimationStartLoop ();
					}

					if (active && (lineIndex >= 0)) {
						// In loop mode a single won line is left running instead of being
						// restarted on every tick.
						if ( (drawList.Count > 1) || (!loop)) {
							drawList [lineIndex].Start ();
						
							UpdateAnimation (lineIndex);
						}
					}
				}
			}
			base.Update (gameTime);
		}
		
		public override void Draw (SpriteBatch spriteBatch)
		{
			if (isLoading)
				return;
			if (!active)
				return;	
          for (int i = 0; i < items.Count; i++) {
				if (items [i].Visible) {
					items [i].Draw (spriteBatch);
				}
			}
			base.Draw (spriteBatch);
		}

		public override void LoadContent (ContentManager content)
		{
			if (CanLoadContent) {
				
			    textureLight = content.Load<Texture2D>("Core/Textures/blank");

				// Only won lines get content, matching the condition that builds drawList.
				for(int i=0; i<payLines.Count; i++) {
					if (payLines[i].LineWon) {
					   items[i].LoadContent(content);
					}
				}
			}
		}

		public override void UnLoadContent ()
		{
			for (int i = 0; i < items.Count; i++) {
				items [i].UnLoadContent ();
			}
			winSound.UnloadContent ();
			base.UnLoadContent ();
		}


		public void UpdateWinLines(PayLines payLines, List<SlotLine> slotLines)
		{
			InitWinLines(payLines, slotLines);
		}

		protected void InitWinLines(PayLines payLines, List<SlotLine> slotLines)
		{
			items.Clear ();
			for (int i = 0; i < payLines.Count; i++) {
				WinLine line = new WinLine (manager, this, this, payLines [i], payLines, slotLines);
				line.Visible = false;
				items.Add (line);
			}
		}


		public void PlayAnimation()
		{
			if (!active) {
			    // winLines must list the won lines in drawList order, because UpdateAnimation
			    // reads both with one index.
			    winLines = payLines.GetWinLines();
				drawList.Clear();
				for (int i = 0; i < payLines.Count; i++)
				{
				    if (payLines[i].LineWon)
				    {
				        drawList.Add(items[i]);
				    }
				}
               
                lineIndex = -1;
				active = true;
				loop = false;
				this.Visible = true;
				noLooping = false;
				summary = false;
				finished = false;
				aborted = false;
				abortFinished = false;

			}
		}

		public void StopAnimation()
		{
			active = false; 
			this.manager.Timer.StopTimer(timerName);

			for (int i = 0; i < drawList.Count; i++)
			{
				if ((drawList[i].Visible) && (drawList[i].State != WidgetState.TransitionOff))
				{
					drawList [i].Visible = false;
				}
			}
			drawList.Clear ();
			UnLoadContent ();
		}

		public void AbortAnimation()
		{
			if (active) {
				winSound.StopWinSound ();
				aborted = true;
				abortFinished = false;
			}
		}

		public event EventHandler<WinLineEventArgs> OnWinLineAnimation;

		public event EventHandler OnAnimationFinished;

		public event EventHandler OnAnimationStartLoop;

		public void StartLoading()
		{
			ThreadLoadingContent ();
		}

		protected void ThreadLoadingContent()
		{
			isLoading = true;
			ContentManager content = manager.ContentByName ("winanimation");
			this.ManualLoadContent (content);
			winSound.LoadContent (content, payLines.WinCount, payLines.WinAlert);
			isLoading = false;
		}

		/// <summary>
		/// Show indexes this by item, so there can be at most 11 items.
		/// </summary>
		bool[] saveValues = new bool[ 11];
		/// <summary>
		/// Hiding remembers each item's visibility, and showing restores only the items that were
		/// visible. Show(true) with no earlier Show(false) therefore reveals nothing. It also sets
		/// active, which gates Update and Draw.
		/// </summary>
		public void Show(bool value)
		{
			for (int i = 0; i < items.Count; i++) {
				if (!value) {
					saveValues [i] = items [i].Visible;
					items [i].Visible = false;
				} else {
					if (saveValues [i])
						items [i].Visible = true; 
				}
			}
			active = value;
		}

		#region private methods

		protected void UpdateAnimation(int index)
		{
			// clean drawlist 
			for (int i = 0; i < drawList.Count; i++)
			{
				if ((i != lineIndex) && (drawList[i].Visible))
				{
					drawList [i].Visible = false;
				}
			}



			// Every other entry was hidden above, so only one line shows at a time.
			drawList[index].Visible = true;
			
			this.DoOnWinLineAnimation (winLines [index]);

			// On the first pass each line gets 500 ms and the last gets 1000 ms. In loop mode the
			// first call rewinds lineIndex without restarting the timer, and later calls use 1000
			// ms.
			if (!loop) {
				
				if (lineIndex == (drawList.Count - 1)) {
					// Animation finished
					Timers.StartTimer (timerName, TimeSpan.FromMilliseconds(1000));
				} else {
				    Timers.StartTimer(timerName, TimeSpan.FromMilliseconds(500));
				}
			} else {
				if (!summary) {
					summary = true;
				    lineIndex = -1;
				} else {
                    Timers.StartTimer(timerName, TimeSpan.FromMilliseconds(1000));
                }
			}
		}

		protected void DoOnWinLineAnimation(PayLine payLine)
		{
			if (OnWinLineAnimation != null)
				OnWinLineAnimation (this, new WinLineEventArgs(payLine, loop, finished));
		}

		protected void DoAnimationFinished()
		{
			finished = true;
			if (OnAnimationFinished != null)
				OnAnimationFinished (this, EventArgs.Empty);
		}

		protected void DoAnimationStartLoop()
		{
			if (OnAnimationStartLoop != null)
				OnAnimationStartLoop (this, EventArgs.Empty);
		}

		#endregion



        public void PlayWinLineSound()
		{
           double time = winSound.PlayWinSound();
		   // Example: three lines and no alert give 1271 + 3 * 500 = 2771 ms of sound, so the
		   // finished timer runs 3371 ms.
		   Timers.StartTimer (timerFinished, TimeSpan.FromMilliseconds(time + 600));
		}
	}

	public class WinLinePointsCanClickArgs : EventArgs
	{
		public bool CanClick;
		public int Lines;
	}



}
