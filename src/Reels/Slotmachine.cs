using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Particles;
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

		/// <summary>
		/// The highest win the left ladder takes, its rung below the top prize 6000; a higher win
		/// is gambled on the right one.
		/// </summary>
		const int leftLadderTop = 3000;

		/// <summary>
		/// The highest win the right ladder takes, its rung below the top prize 12000; a higher win
		/// has no rung to climb to and is not gambled.
		/// </summary>
		const int rightLadderTop = 9600;

		/// <summary>
		/// The free games that three or more scatters give.
		/// </summary>
		const int freeGames = 10;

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
		internal WinLineInfo winLineInfo;
		bool infoLoading;
		internal SymbolMultiplierAnimation multiplierAnimation = new SymbolMultiplierAnimation();
		ParticleFireWorks fireworks;
		Ladder ladderLeft;
		internal Ladder ladderRight;
		/// <summary>
		/// The ladder in play, null while none is.
		/// </summary>
		internal Ladder gambleLadder;
		bool gambleStarting;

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

			winLineInfo = new WinLineInfo(manager, this);
			winLineInfo.Visible = false;

			fireworks = new ParticleFireWorks(manager, this);
			ladderLeft = CreateLadder(true);
			ladderRight = CreateLadder(false);
		}

		Ladder CreateLadder(bool left)
		{
			Ladder ladder = new Ladder(manager, this, "Textures/ladder", left, fireworks);
			ladder.OnGambleButtonClick += ladder_OnGambleButtonClick;
			ladder.OnCollectButtonClick += ladder_OnCollectButtonClick;
			ladder.OnLose += ladder_OnLose;
			ladder.AfterLose += ladder_AfterLose;
			ladder.OnStop += ladder_OnStop;
			return ladder;
		}

		public override void LoadContent(ContentManager content)
		{
			foreach (SlotLine line in SlotLines)
				line.LoadContent(content);
			gameBar.LoadContent(content);
			winLinePoints.LoadContent(content);
			animationPlayer.LoadAll();
			ladderLeft.LoadContent(content);
			ladderRight.LoadContent(content);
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
			if (gambleStarting && !Ladder.IsLoading) {
				gambleStarting = false;
				gambleLadder.Start(player.Logic.PunkteGewinn);
			}
			if (infoLoading && !WinLineInfo.IsLoading) {
				infoLoading = false;
				winLineInfo.FadeInTransition(TimeSpan.FromMilliseconds(200));
			}
			winLineInfo.Update(gameTime);
			ladderLeft.Update(gameTime);
			ladderRight.Update(gameTime);
			fireworks.Update(gameTime);
			gameBar.Update(gameTime);
			multiplierAnimation.Update(gameTime);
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
			if (multiplierAnimation.Enabled)
				multiplierAnimation.Draw(spriteBatch, new Vector2(560, 40) + Offset, true);
			winLinePoints.Draw(spriteBatch);
			// Visible only from its fade-in until it has faded out and unloaded.
			if (winLineInfo.Visible)
				winLineInfo.Draw(spriteBatch);
			if (gambleLadder != null && !gambleStarting)
				gambleLadder.Draw(spriteBatch);
			fireworks.Draw(spriteBatch);
			gameBar.Draw(spriteBatch);
			base.Draw(spriteBatch);
		}

		public override void HandleInput(TouchCollection touchState, List<GestureSample> gestures)
		{
			if (gambleLadder != null)
				gambleLadder.HandleInput(touchState, gestures);
		}

		internal void KeyPressed(Keys key)
		{
			if (gambleLadder != null)
				return;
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
			case Keys.G:
				if (winShows && player.CanGamble)
					Gamble();
				break;
			case Keys.I:
				if (winLineInfo.Visible && winLineInfo.State != WidgetState.TransitionOff)
					winLineInfo.FadeOutTransition(TimeSpan.FromMilliseconds(200));
				else if (!infoLoading) {
					winLineInfo.StartLoading();
					infoLoading = true;
				}
				break;
			case Keys.R:
				player.ActionRefill(refillCredits);
				break;
			}
		}

		void Spin()
		{
			// The free games end once none is left, and normal spins come back.
			if (winLines.Feature && player.Logic.Freispiele == 0) {
				player.ActionUpdateFeature(false);
				winLines.Feature = false;
			}
			if (!player.CanPlay)
				return;
			// A free game takes no stake.
			player.ActionStartGame(winLines.Feature);
			if (winLines.Feature)
				player.ActionUpdateFreispiele();
			payLines.Einsatz = player.Logic.Einsatz;
			payLines.EinsatzLinie = payLines.Einsatz / payLines.LineCount;
			pars.Generate(matrix, winLines.Feature);
			for (int reel = 0; reel < SlotLines.Count; reel++)
				SlotLines[reel].Spin(matrix.ReelIndex[reel]);
			spinning = true;
		}

		/// <summary>
		/// Pays the stopped reels: the win counts into the bar while the won lines show one by one.
		/// A free game's win is multiplied, and its multiplier blinks while the win shows. Three or
		/// more scatters give free games.
		/// </summary>
		void ShowWin()
		{
			payLines.CalculateWinning(matrix);
			int win = payLines.CalcTotalWin();
			bool feature = winLines.Feature;
			if (matrix.ScatterCount > 2) {
				player.Logic.UpdateFreispiele(freeGames);
				player.Logic.FreispieleTotal += freeGames;
				player.ActionUpdateFeature(true);
				winLines.Feature = true;
			}
			if (win == 0)
				return;
			if (feature) {
				multiplierAnimation.Multiplier = pars.RandomMultiplier();
				multiplierAnimation.LoadContent(manager.ContentByName("winanimation"));
				multiplierAnimation.Enabled = true;
				win *= multiplierAnimation.Multiplier;
			}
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

		/// <summary>
		/// Stops the win show and loads the ladder that has a rung above the win; Update starts it
		/// once it has loaded.
		/// </summary>
		void Gamble()
		{
			if (player.Logic.PunkteGewinn > rightLadderTop)
				return;
			StopWinShow();
			gambleLadder = player.Logic.PunkteGewinn <= leftLadderTop ? ladderLeft : ladderRight;
			gambleLadder.BeginLoading();
			gambleStarting = true;
		}

		void StopWinShow()
		{
			winLines.StopAnimation();
			slotAnimations.Reset();
			animationPlayer.UnloadAnimations();
			multiplierAnimation.Enabled = false;
			foreach (SlotLine line in SlotLines) {
				for (int row = 0; row < 3; row++)
					line.SetAnimation(row, false);
			}
			winShows = false;
		}

		void ladder_OnGambleButtonClick(object sender, EventArgs e)
		{
			((Ladder)sender).Push();
		}

		void ladder_OnCollectButtonClick(object sender, EventArgs e)
		{
			player.ActionPunkteGewinn(((Ladder)sender).Punkte, false);
			player.ActionUpdatePunkteKonto(false);
		}

		void ladder_OnLose(object sender, EventArgs e)
		{
			player.ActionPunkteGewinn(0, false);
		}

		/// <summary>
		/// Brings the reels back after a lost gamble.
		/// </summary>
		void ladder_AfterLose(object sender, EventArgs e)
		{
			Offset = Vector2.Zero;
			gambleLadder = null;
		}

		void ladder_OnStop(object sender, EventArgs e)
		{
			gambleLadder = null;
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
