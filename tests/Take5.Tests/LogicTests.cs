/*
 * Tests the game logic without a window: reel generation against the strips in
 * Content/parsheet.dat, pay line wins on hand-built 3x3 matrices, and the bet, balance, free game
 * and gamble rules on PlayerAccount.Instance. The assembly attribute turns off parallel running of
 * all collections, so these tests never run at the same time as the game tests, which write the
 * same account and its static totals.
 */
using System.IO;
using System.Linq;
using RENNONEX.Core.Logic;
using Take5.Logic;
using Take5.Logic.AztecBlaster;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Take5.Tests
{
	public class LogicTests
	{
		static int[][] Strips()
		{
			// There is one strip per line, the line number being the reel; every field between
			// semicolons goes through int.Parse, so a blank or non-numeric field throws.
			return File.ReadAllLines("Content/parsheet.dat").Select(l => l.Split(';').Select(int.Parse).ToArray()).ToArray();
		}

		/// <summary>
		/// Pay lines calculated on a matrix given row by row.
		/// </summary>
		static PayLines Calculate(int lineCount, float einsatz, params SlotSymbol[] rows)
		{
			SlotMatrix matrix = new SlotMatrix();
			// i % 3 is the reel and i / 3 the row, so rows[5] goes to reel 2, row 1.
			for (int i = 0; i < 9; i++)
				matrix.SetValues(i % 3, i / 3, rows[i]);
			PayLines lines = new PayLines();
			lines.LineCount = lineCount;
			lines.Einsatz = einsatz;
			lines.CalculateWinning(matrix);
			return lines;
		}

		[Fact]
		public void GenerateFillsEachReelWithThreeConsecutiveSymbolsOfItsStrip()
		{
			int[][] strips = Strips();
			PARS pars = new PARS();
			pars.Initialize(3, 3);
			SlotMatrix matrix = new SlotMatrix();
			for (int spin = 0; spin < 200; spin++)
			{
				pars.Generate(matrix, false);
				// The strip wraps: with ReelIndex on the strip's last symbol, rows 1 and 2 come
				// from its positions 0 and 1.
				for (int reel = 0; reel < matrix.ReelCount; reel++)
					for (int row = 0; row < matrix.ReelLength; row++)
						Assert.Equal(strips[reel][(matrix.ReelIndex[reel] + row) % strips[reel].Length], (int)matrix[reel, row]);
			}
		}

		[Fact]
		public void GenerateStripeWrapsAroundTheStripAndStepsBackFromAGivenIndex()
		{
			int[] strip = Strips()[1];
			PARS pars = new PARS();
			pars.Initialize(3, 3);
			int[] stripe = new int[strip.Length + 4];
			int index = strip.Length;
			pars.GenerateStripe(stripe, 1, 3, ref index);
			// With a strip of 20 the writing starts at 17, so stripe[3] is strip[0], the last of
			// the 24 entries is strip[0] again, and the index ends at (17 + 21) % 20 = 18.
			for (int i = 0; i < stripe.Length; i++)
				Assert.Equal(strip[(strip.Length - 3 + i) % strip.Length], stripe[i]);
			// The index comes back at the start of the last row written.
			Assert.Equal((strip.Length - 3 + stripe.Length - 3) % strip.Length, index);
		}

		[Fact]
		public void WonLinesPayTheTableTimesTheStakePerLine()
		{
			PayLines lines = Calculate(5, 200,
				SlotSymbol.Cherry, SlotSymbol.Cherry, SlotSymbol.Cherry,
				SlotSymbol.Lemon, SlotSymbol.Lemon, SlotSymbol.Lemon,
				SlotSymbol.Bell, SlotSymbol.Plum, SlotSymbol.Cherry);
			// Line 1 (middle) pays lemons 10 x 40 and line 2 (top) cherries 5 x 40.
			Assert.Equal(2, lines.WinCount);
			Assert.Equal(400 + 200, lines.CalcTotalWin());
			Assert.False(lines.BigWin);
			Assert.False(lines.WinAlert);
			Assert.Equal(new[] { 1, 2 }, lines.GetWinLines().Select(l => l.Line));
		}

		[Fact]
		public void SevensOnAllLinesAreABigWinWithAlert()
		{
			PayLines lines = Calculate(5, 40, Enumerable.Repeat(SlotSymbol.Seven, 9).ToArray());
			// A stake of 40 over 5 lines is 8 per line, a seven pays 100, and all five lines win:
			// 5 x 100 x 8 = 4000.
			Assert.Equal(5 * 100 * 8, lines.CalcTotalWin());
			Assert.True(lines.BigWin);
			Assert.True(lines.WinAlert);
			// The win show borders the cells of a line on a win alert: 2 marks a border.
			int[,] map = new int[3, 3];
			lines[0].ToSlotMap(ref map, true, false);
			// Cast reads the array with its last index fastest, so this pattern is map[x, 1] = 2
			// for x from 0 to 2.
			Assert.Equal(new[] { 0, 2, 0, 0, 2, 0, 0, 2, 0 }, map.Cast<int>());
			lines[0].ToSlotMap(ref map, false, false);
			Assert.Equal(new[] { 0, 1, 0, 0, 1, 0, 0, 1, 0 }, map.Cast<int>());
		}

		[Fact]
		public void ThreeScattersRaiseTheAlertButPayOnNoLine()
		{
			PayLines lines = Calculate(5, 40,
				SlotSymbol.Scatter, SlotSymbol.Scatter, SlotSymbol.Scatter,
				SlotSymbol.Bell, SlotSymbol.Plum, SlotSymbol.Cherry,
				SlotSymbol.Plum, SlotSymbol.Cherry, SlotSymbol.Bell);
			Assert.False(lines.HasWon);
			Assert.Equal(0, lines.CalcTotalWin());
			Assert.True(lines.WinAlert);
		}

		[Fact]
		public void OnlyTheChosenLinesPay()
		{
			SlotSymbol[] rows = {
				SlotSymbol.Star, SlotSymbol.Star, SlotSymbol.Star,
				SlotSymbol.Bell, SlotSymbol.Plum, SlotSymbol.Cherry,
				SlotSymbol.Plum, SlotSymbol.Cherry, SlotSymbol.Bell };
			Assert.False(Calculate(1, 40, rows).HasWon);
			Assert.Equal(40 * 20, Calculate(2, 40, rows).CalcTotalWin());
		}

		[Fact]
		public void BetStepsByFortyAndWrapsPastTheBalance()
		{
			PlayerAccount.Instance.Punktekonto = 0;
			PlayerLogic logic = new PlayerLogic();
			logic.Refill(130);
			Assert.Equal(40, logic.Einsatz);
			logic.IncBet();
			logic.IncBet();
			Assert.Equal(120, PlayerAccount.Instance.Einsatz);
			logic.IncBet();
			// A bet of 160 would pass the balance of 130, so the bet wraps back to 40.
			Assert.Equal(40, logic.Einsatz);
			logic.DecBet();
			Assert.Equal(40, logic.Einsatz);
			Assert.False(logic.CanDecBet());
		}

		[Fact]
		public void AGameTakesTheStakeAndAWinIsCreditedToTheAccount()
		{
			PlayerAccount.Instance.Punktekonto = 1000;
			PlayerLogic logic = new PlayerLogic();
			// The totals are static and grow over all tests, so only their change is checked.
			int payed = PlayerAccount.PayedTotal;
			int won = PlayerAccount.WinTotal;
			logic.UpdatePunkteKonto(false, false);
			Assert.Equal(960, PlayerAccount.Instance.Punktekonto);
			Assert.Equal(payed + 40, PlayerAccount.PayedTotal);
			logic.UpdatePunkteGewinn(300);
			logic.UpdatePunkteKonto(true, false);
			Assert.Equal(1260, PlayerAccount.Instance.Punktekonto);
			Assert.Equal(won + 300, PlayerAccount.WinTotal);
			Assert.Equal(0, logic.PunkteGewinn);
		}

		[Fact]
		public void AStakeAboveTheBalanceIsLoweredAndNoGameWithoutCredits()
		{
			PlayerAccount.Instance.Punktekonto = 130;
			PlayerLogic logic = new PlayerLogic();
			logic.Einsatz = 400;
			Assert.False(logic.CanPlay);
			Assert.True(logic.UpdateEinsatz());
			// 120 is the highest step of 40 not above 130; the next step, 160, is too much.
			Assert.Equal(120, logic.Einsatz);
			logic.PunkteKonto = 0;
			// A free game needs no credits, so one is enough to play at a zero balance.
			logic.UpdateFreispiele(1);
			Assert.True(logic.CanPlay);
		}

		[Fact]
		public void GambleTimeCountsTheDoublingsToTheLimit()
		{
			PlayerLogic logic = new PlayerLogic();
			// 4000 doubles twice, to 8000 and 16000, while 14000 cannot double once to 28000, so
			// the limit is at least 16000 and below 28000.
			Assert.Equal(2, logic.GetGambleTime(4000));
			Assert.Equal(0, logic.GetGambleTime(14000));
		}

		[Fact]
		public void ProductsShowTheirNames()
		{
			Assert.Equal(ProductHelper.ProductID.Length, ProductHelper.ProductPrice.Length);
			Assert.Equal(new[] { "2 Win Lines", "3 Win Lines", "4 Win Lines", "5 Win Lines" }, ProductHelper.ProductID.Select(ProductHelper.ProductDisplayName));
		}
	}
}
