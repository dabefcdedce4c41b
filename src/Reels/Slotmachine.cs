using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Widgets;
using RENNONEX.UI;

using Take5.Logic;
using Take5.Objects;

namespace Take5.Reels
{
	/// <summary>
	/// The game screen: it creates the parts of the game, joins them and plays them by the keys.
	/// </summary>
	public class Slotmachine : Widget
	{
		/// <summary>
		/// Scroll of the whole screen, set by the gamble ladder.
		/// </summary>
		public static Vector2 Offset;

		/// <summary>
		/// The credits that the start and a refill add.
		/// </summary>
		const int refillCredits = 5000;

		public List<SlotLine> SlotLines = new List<SlotLine>();

		PARS pars = new PARS();
		internal SlotMatrix matrix = new SlotMatrix();
		internal PayLines payLines = new PayLines();
		internal Player player;
		SlotGameBar gameBar;
		AnimationPlayer animationPlayer;
		SlotAnimations slotAnimations;
		WinLines winLines;
		WinLinePoints winLinePoints;

		KeyboardState lastKeys;
		bool spinning;
		internal bool winShows;

		public Slotmachine(IWidgetManager manager, IWidget parent) : base(manager, parent)
		{
			pars.Initialize(matrix.ReelCount, matrix.ReelLength);
			for (int reel = 0; reel < matrix.ReelCount; reel++)
				SlotLines.Add(new SlotLine(manager, this, reel, pars));

			player = new Player(manager, this);
			gameBar = new SlotGameBar(manager, this);
			player.PlayerUI = gameBar;
			player.ActionRefill(refillCredits);

			animationPlayer = new AnimationPlayer(manager, this);
			slotAnimations = new SlotAnimations(manager, this, animationPlayer, SlotLines, this);
			winLines = new WinLines(manager, this, payLines, slotAnimations, this);
			winLines.OnWinLineAnimation += winLines_OnWinLineAnimation;
			winLines.OnAnimationFinished += winLines_OnAnimationFinished;
			winLinePoints = new WinLinePoints(manager, this);
		}

		public override void LoadContent(ContentManager content)
		{
			foreach (SlotLine line in SlotLines)
				line.LoadContent(content);
			gameBar.LoadContent(content);
			winLinePoints.LoadContent(content);
			animationPlayer.LoadAll();
			base.LoadContent(content);
		}

		public override void Update(GameTime gameTime)
		{
			KeyboardState keys = Keyboard.GetState();
			foreach (Keys key in keys.GetPressedKeys()) {
				if (lastKeys.IsKeyUp(key))
					KeyPressed(key);
			}
			lastKeys = keys;

			foreach (SlotLine line in SlotLines)
				line.Update(gameTime);
			if (spinning && SlotLines.TrueForAll(line => !line.Spinning)) {
				spinning = false;
				ShowWin();
			}
			gameBar.Update(gameTime);
			animationPlayer.Update(gameTime);
			winLines.Update(gameTime);
			base.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			foreach (SlotLine line in SlotLines)
				line.Draw(spriteBatch);
			slotAnimations.Draw(spriteBatch);
			winLines.Draw(spriteBatch);
			winLinePoints.Draw(spriteBatch);
			gameBar.Draw(spriteBatch);
			base.Draw(spriteBatch);
		}

		internal void KeyPressed(Keys key)
		{
			bool idle = !spinning && !winShows;
			switch (key) {
			case Keys.Space:
				if (winShows)
					Collect();
				else if (!spinning)
					Spin();
				break;
			case Keys.Up:
			case Keys.Down:
				if (idle)
					player.ActionBetUpdate(key == Keys.Up);
				break;
			case Keys.D1:
			case Keys.D2:
			case Keys.D3:
			case Keys.D4:
			case Keys.D5:
				if (idle) {
					payLines.LineCount = key - Keys.D0;
					winLines.UpdateWinLines(payLines, SlotLines);
				}
				break;
			case Keys.R:
				player.ActionRefill(refillCredits);
				break;
			}
		}

		void Spin()
		{
			if (!player.CanPlay)
				return;
			player.ActionStartGame(false);
			payLines.Einsatz = player.Logic.Einsatz;
			payLines.EinsatzLinie = payLines.Einsatz / payLines.LineCount;
			pars.Generate(matrix, false);
			for (int reel = 0; reel < SlotLines.Count; reel++)
				SlotLines[reel].Spin(matrix.ReelIndex[reel]);
			spinning = true;
		}

		/// <summary>
		/// Pays the stopped reels: the win counts into the bar while the won lines show one by one.
		/// </summary>
		void ShowWin()
		{
			payLines.CalculateWinning(matrix);
			int win = payLines.CalcTotalWin();
			if (win == 0)
				return;
			player.ActionPunkteGewinn(win, 1000d);
			animationPlayer.AddFromPayLines(payLines, this);
			animationPlayer.StartLoading();
			winLines.StartLoading();
			slotAnimations.Enabled = true;
			winLines.PlayAnimation();
			winLines.PlayWinLineSound();
			if (payLines.WinAlert)
				manager.SoundManager.PlaySound("winalert");
			winShows = true;
		}

		void Collect()
		{
			player.ActionUpdatePunkteKonto(false);
			StopWinShow();
		}

		void StopWinShow()
		{
			winLines.StopAnimation();
			slotAnimations.Reset();
			animationPlayer.UnloadAnimations();
			foreach (SlotLine line in SlotLines) {
				for (int row = 0; row < 3; row++)
					line.SetAnimation(row, false);
			}
			winShows = false;
		}

		void winLines_OnWinLineAnimation(object sender, WinLineEventArgs e)
		{
			slotAnimations.Animate(e.PayLine, winLines.Feature);
		}

		void winLines_OnAnimationFinished(object sender, EventArgs e)
		{
			manager.SoundManager.PlayMusic("musicloopwait", true);
		}
	}
}
