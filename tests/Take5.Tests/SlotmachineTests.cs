using Microsoft.Xna.Framework.Input;
using RENNONEX.Core.Logic;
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
	}
}
