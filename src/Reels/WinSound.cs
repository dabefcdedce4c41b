/*
 * Plays the win music for a spin. LoadContent must run first, since it stores the win count and
 * alert flag and loads the clips. With more than one winning line, PlayWinSound plays a numbered
 * line clip every 500 ms and then the win clip; otherwise it plays the win clip at once. Update
 * drives both timers until the main timer ends.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;


using RENNONEX.Core;
using RENNONEX.Core.Animation;
using RENNONEX.Core.Interfaces;

namespace Take5.Reels
{
	public class  WinSound
	{
		private IWidgetManager manager;

		private string winAsset;
		private string lineAsset;
		private bool enabled;
		/// <summary>
		/// Line clips still to play; PlayWinLine decrements it.
		/// </summary>
		private int counter; // winLines Count


		private TimeBasedAnimation timerMain = new TimeBasedAnimation();
		private TimeBasedAnimation timerLine = new TimeBasedAnimation();

		private int currentLine;
		private bool big;


		/// <summary>
		/// Five or more lines, or an alert, use 4542 ms; otherwise 1271 ms.
		/// </summary>
		protected double getMainTime(int wincount)
		{
			if ((wincount >= 5) || big)
				return 4542;
			else
				return 1271;
		}
        
		/// <summary>
		/// Also stores the name in winAsset, which PlayWin and StopWinSound read.
		/// </summary>
		protected string getWinAssetName()
		{

			if ((counter > 4) || big) 
				winAsset = "win2";
			else
				winAsset = "win1";
			return winAsset;
		}

		protected void PlayWin()
		{
			manager.SoundManager.PlayMusic(winAsset, false);
		}

		protected void PlayWinLine()
		{
			lineAsset = "winline" + currentLine.ToString();
			manager.SoundManager.PlayMusic(lineAsset, false);
			currentLine++;
			counter--;
		}


		public WinSound (IWidgetManager manager)
		{
			this.manager = manager;
		}

		public double PlayWinSound()
		{
			enabled = true;
			// Example: three lines and no alert give 1271 + 1500 = 2771 ms. winline1 plays now,
			// winline2 and winline3 follow 500 ms apart, and the win clip plays 500 ms after the
			// last.
			double time = this.getMainTime (counter);
			if (counter > 1) {
				time += (500 * counter);
				timerLine.Start (TimeSpan.FromMilliseconds (500), 1);
				PlayWinLine ();
			} else {
				PlayWin ();
			}
			timerMain.Start (TimeSpan.FromMilliseconds (time), 1);
			return time;
		}

		public void StopWinSound()
		{
			if (enabled) {
				enabled = false;
				timerLine.Stop ();
				timerMain.Stop ();
				manager.SoundManager.StopMusic (winAsset);
				if (lineAsset != null)
					manager.SoundManager.StopMusic (lineAsset);
				manager.SoundManager.PlayMusic ("stop", false);
			}
		}

		public void Update(GameTime gameTime)
		{
			if (!enabled)
				return;
	
			// When the main timer ends, playback stops even if line clips remain.
			if (timerMain.Enabled) {
				timerMain.Update (gameTime);
				if (!timerMain.Enabled) {
					enabled = false;
					return;
				}
			}

			if (timerLine.Enabled) {
				timerLine.Update (gameTime);
				if (!timerLine.Enabled) {
					if (counter > 0) {
						PlayWinLine ();
						timerLine.Start (TimeSpan.FromMilliseconds (500), 1);
					} else {
						PlayWin ();
					}
				}
			}
		}

		public void LoadContent(ContentManager content, int wincount, bool winalert)
		{
			this.big = winalert;
			this.counter = wincount;
			this.currentLine = 1;
			manager.SoundManager.LoadMusic (content,  "Sounds/" + getWinAssetName());
			lineAsset = null;
			if (counter > 1) {
				for (int i = 1; i <= counter; i++) 
					manager.SoundManager.LoadMusic(content, "Sounds/winline" + i.ToString());
			}
			manager.SoundManager.LoadSound (content, "Sounds/winalert");
			manager.SoundManager.LoadMusic (content,  "Core/Sounds/musicloopwait");
		}

		public void UnloadContent()
		{
			// Frees every line clip that LoadContent loaded: those played, below currentLine, and
			// the counter still to play.
			if (currentLine - 1 + counter > 1) {
			 	// The bound equals the loaded count; after two of three lines it is 3 - 1 + 1 = 3.
			 	for(int i= 1; i<=currentLine - 1 + counter; i++)
				    manager.SoundManager.RemoveMusic ("winline" + i.ToString());
			}
			if (winAsset != null)
				manager.SoundManager.RemoveMusic ( winAsset);
		    manager.SoundManager.RemoveSound("winalert");
			manager.SoundManager.RemoveMusic ("musicloopwait");
		}

	}
}
