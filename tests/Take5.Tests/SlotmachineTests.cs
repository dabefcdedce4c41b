using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using RENNONEX.Core.Logic;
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
		/// Spins until a win shows; each spin takes the stake.
		/// </summary>
		static void SpinToWin(GameFixture game, Slotmachine slotmachine)
		{
			for (int spin = 0; spin < 100 && !slotmachine.winShows; spin++) {
				int credits = PlayerAccount.Instance.Punktekonto;
				slotmachine.KeyPressed(Keys.Space);
				Assert.Equal(credits - slotmachine.player.Logic.Einsatz, PlayerAccount.Instance.Punktekonto);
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
			int win = slotmachine.payLines.CalcTotalWin();
			Assert.Equal(win, slotmachine.player.Logic.PunkteGewinn);
			slotmachine.KeyPressed(Keys.Space);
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
			game.RunWhile(() => Ladder.IsLoading);
			game.Run(500);
			Assert.True(slotmachine.gambleLadder.Active);
			Assert.Equal(win, slotmachine.gambleLadder.Punkte);
			// A tap on the collect button at (662, 430).
			Vector2 collect = new Vector2(700, 450);
			slotmachine.HandleInput(new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Pressed, collect) }), new List<GestureSample>());
			slotmachine.HandleInput(new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Released, collect) }),
				new List<GestureSample> { new GestureSample(GestureType.Tap, System.TimeSpan.Zero, collect, Vector2.Zero, Vector2.Zero, Vector2.Zero) });
			game.Run(2000);
			Assert.Null(slotmachine.gambleLadder);
			Assert.Equal(credits + win, PlayerAccount.Instance.Punktekonto);
			Assert.Equal(Vector2.Zero, Slotmachine.Offset);
		}
	}
}
