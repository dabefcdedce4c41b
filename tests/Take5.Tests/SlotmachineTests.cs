using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using RENNONEX.Core.Logic;
using Take5.Logic;
using Take5.Objects;
using Take5.Reels;
using Xunit;

namespace Take5.Tests
{
	[Collection("game")]
	public class SlotmachineTests
	{
		GameFixture game;

		public SlotmachineTests(GameFixture game)
		{
			this.game = game;
		}

		/// <summary>
		/// Spins until a win shows; each spin but a free game takes the stake.
		/// </summary>
		static void SpinToWin(GameFixture game, Slotmachine slotmachine)
		{
			// The search is capped at 100 spins, and Run(3000) after each one lets the spin play
			// out before winShows is read.
			for (int spin = 0; spin < 100 && !slotmachine.winShows; spin++) {
				int credits = PlayerAccount.Instance.Punktekonto;
				int stake = slotmachine.player.Logic.Freispiele > 0 ? 0 : slotmachine.player.Logic.Einsatz;
				slotmachine.KeyPressed(Keys.Space);
				// The stake leaves the account at the key press, before the spin runs.
				Assert.Equal(credits - stake, PlayerAccount.Instance.Punktekonto);
				game.Run(3000);
			}
			Assert.True(slotmachine.winShows);
		}

		[Fact]
		public void ASpinTakesTheStakeAndItsWinIsShownThenCollected()
		{
			Slotmachine slotmachine = game.NewSlotmachine();
			SpinToWin(game, slotmachine);
			int credits = PlayerAccount.Instance.Punktekonto;
			// A free game's win shows times its multiplier.
			int win = slotmachine.payLines.CalcTotalWin() * (slotmachine.multiplierAnimation.Enabled ? slotmachine.multiplierAnimation.Multiplier : 1);
			Assert.Equal(win, slotmachine.player.Logic.PunkteGewinn);
			// An update of the shown win sets it on the bar as in the logic.
			win *= 2;
			slotmachine.player.ActionUpdatePunkteGewinn(win, TimeSpan.FromMilliseconds(100));
			// 200 ms covers the 100 ms count on the bar, so its shown value has reached the
			// target.
			game.Run(200);
			Assert.Equal(win, slotmachine.player.PlayerUI.Punktegewinn);
			slotmachine.KeyPressed(Keys.Space);
			// The doubled value is what gets credited, so the update changed the logic's win as
			// well.
			Assert.Equal(credits + win, PlayerAccount.Instance.Punktekonto);
			Assert.False(slotmachine.winShows);
		}

		[Fact]
		public void OnlyTheChosenLinesPlayAndNoSpinWithoutCredits()
		{
			Slotmachine slotmachine = game.NewSlotmachine();
			slotmachine.KeyPressed(Keys.D3);
			Assert.Equal(3, slotmachine.payLines.LineCount);
			slotmachine.player.UpdatePunkteKonto(0);
			// With no credits, Space starts no spin and the balance stays at 0.
			slotmachine.KeyPressed(Keys.Space);
			Assert.Equal(0, slotmachine.player.Logic.PunkteKonto);
			slotmachine.KeyPressed(Keys.R);
			Assert.Equal(5000, slotmachine.player.Logic.PunkteKonto);
		}
	
		[Fact]
		public void AWinGambledOnTheLadderIsCollectedByItsButton()
		{
			Slotmachine slotmachine = game.NewSlotmachine();
			slotmachine.KeyPressed(Keys.G);
			Assert.Null(slotmachine.gambleLadder);
			SpinToWin(game, slotmachine);
			int win = slotmachine.player.Logic.PunkteGewinn;
			int credits = PlayerAccount.Instance.Punktekonto;
			slotmachine.KeyPressed(Keys.G);
			Assert.False(slotmachine.winShows);
			// The ladder loads on another thread; RunWhile keeps frames going until
			// Ladder.IsLoading clears or five seconds pass.
			game.RunWhile(() => Ladder.IsLoading);
			game.Run(500);
			Assert.True(slotmachine.gambleLadder.Active);
			Assert.Equal(win, slotmachine.gambleLadder.Punkte);
			// A tap on the collect button at (662, 430).
			Vector2 collect = new Vector2(700, 450);
			// A press and then a release with a tap gesture is the same pair the widget manager
			// makes from a mouse click.
			slotmachine.HandleInput(new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Pressed, collect) }), new List<GestureSample>());
			slotmachine.HandleInput(new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Released, collect) }),
				new List<GestureSample> { new GestureSample(GestureType.Tap, System.TimeSpan.Zero, collect, Vector2.Zero, Vector2.Zero, Vector2.Zero) });
			game.Run(2000);
			Assert.Null(slotmachine.gambleLadder);
			Assert.Equal(credits + win, PlayerAccount.Instance.Punktekonto);
			Assert.Equal(Vector2.Zero, Slotmachine.Offset);
		}
	
		[Fact]
		public void AWinAboveTheLeftLaddersLastRungGoesToTheRightLadderAndAboveItsToNone()
		{
			Slotmachine slotmachine = game.NewSlotmachine();
			// winShows is forced and the win is set directly, so a chosen amount can be gambled
			// without a spin.
			slotmachine.winShows = true;
			slotmachine.player.ActionPunkteGewinn(5000, false);
			slotmachine.KeyPressed(Keys.G);
			game.RunWhile(() => Ladder.IsLoading);
			game.Run(2000);
			Assert.Same(slotmachine.ladderRight, slotmachine.gambleLadder);
			Assert.True(slotmachine.gambleLadder.Active);
			Assert.Equal(5000, slotmachine.gambleLadder.Punkte);

			slotmachine = game.NewSlotmachine();
			slotmachine.winShows = true;
			slotmachine.player.ActionPunkteGewinn(10000, false);
			slotmachine.KeyPressed(Keys.G);
			Assert.Null(slotmachine.gambleLadder);
			Assert.True(slotmachine.winShows);
		}
	
		[Fact]
		public void ThreeScattersGiveFreeGamesThatTakeNoStakeAndPayMultiplied()
		{
			Slotmachine slotmachine = game.NewSlotmachine();
			PlayerLogic logic = slotmachine.player.Logic;
			for (int spin = 0; spin < 300 && logic.Freispiele == 0; spin++) {
				if (slotmachine.winShows)
					slotmachine.KeyPressed(Keys.Space);
				if (!logic.CanPlay)
					slotmachine.KeyPressed(Keys.R);
				slotmachine.KeyPressed(Keys.Space);
				game.Run(3000);
			}
			Assert.True(slotmachine.matrix.ScatterCount > 2);
			Assert.Equal(10, logic.Freispiele);
			// The win of the spin that brought the scatters is collected, so that the next Space
			// starts a free game.
			if (slotmachine.winShows)
				slotmachine.KeyPressed(Keys.Space);
			while (logic.Freispiele > 0) {
				int credits = logic.PunkteKonto;
				int left = logic.Freispiele;
				slotmachine.KeyPressed(Keys.Space);
				Assert.Equal(credits, logic.PunkteKonto);
				Assert.Equal(left - 1, logic.Freispiele);
				game.Run(3000);
				if (slotmachine.winShows) {
					int win = logic.PunkteGewinn;
					int featureWins = logic.PunkteFreispiele;
					Assert.Equal(slotmachine.payLines.CalcTotalWin() * slotmachine.multiplierAnimation.Multiplier, win);
					slotmachine.KeyPressed(Keys.Space);
					// Collecting a free game's win adds it to PunkteFreispiele.
					Assert.Equal(featureWins + win, logic.PunkteFreispiele);
				}
			}
			int before = logic.PunkteKonto;
			slotmachine.KeyPressed(Keys.Space);
			// Once the free games are used up, a spin takes the stake again.
			Assert.Equal(before - logic.Einsatz, logic.PunkteKonto);
		}
	
		[Fact]
		public void IShowsThePayLinesAndIAgainHidesThem()
		{
			Slotmachine slotmachine = game.NewSlotmachine();
			slotmachine.KeyPressed(Keys.I);
			game.RunWhile(() => WinLineInfo.IsLoading);
			game.Run(300);
			Assert.True(slotmachine.winLineInfo.Visible);
			slotmachine.KeyPressed(Keys.I);
			game.Run(300);
			Assert.False(slotmachine.winLineInfo.Visible);
		}
	}
}
