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
			return File.ReadAllLines("Content/parsheet.dat").Select(l => l.Split(';').Select(int.Parse).ToArray()).ToArray();
		}

		static SlotMatrix Matrix(params SlotSymbol[] rows)
		{
			SlotMatrix matrix = new SlotMatrix();
			for (int i = 0; i < 9; i++)
				matrix.SetValues(i % 3, i / 3, rows[i]);
			return matrix;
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
			for (int i = 0; i < stripe.Length; i++)
				Assert.Equal(strip[(strip.Length - 3 + i) % strip.Length], stripe[i]);
			// The index comes back at the start of the last row written.
			Assert.Equal((strip.Length - 3 + stripe.Length - 3) % strip.Length, index);
		}

		[Fact]
		public void RandomMultiplierComesFromOneToSeven()
		{
			PARS pars = new PARS();
			pars.Initialize(3, 3);
			int[] drawn = Enumerable.Range(0, 500).Select(i => pars.RandomMultiplier()).ToArray();
			Assert.All(drawn, m => Assert.InRange(m, 1, 7));
			Assert.Contains(1, drawn);
		}

		[Fact]
		public void WonLinesPayTheTableTimesTheStakePerLine()
		{
			PayLines lines = new PayLines();
			lines.LineCount = 5;
			lines.Einsatz = 200;
			lines.CalculateWinning(Matrix(
				SlotSymbol.Cherry, SlotSymbol.Cherry, SlotSymbol.Cherry,
				SlotSymbol.Lemon, SlotSymbol.Lemon, SlotSymbol.Lemon,
				SlotSymbol.Bell, SlotSymbol.Plum, SlotSymbol.Cherry));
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
			PayLines lines = new PayLines();
			lines.LineCount = 5;
			lines.Einsatz = 40;
			lines.CalculateWinning(Matrix(Enumerable.Repeat(SlotSymbol.Seven, 9).ToArray()));
			Assert.Equal(5 * 100 * 8, lines.CalcTotalWin());
			Assert.True(lines.BigWin);
			Assert.True(lines.WinAlert);
		}

		[Fact]
		public void ThreeScattersRaiseTheAlertButPayOnNoLine()
		{
			PayLines lines = new PayLines();
			lines.LineCount = 5;
			lines.Einsatz = 40;
			lines.CalculateWinning(Matrix(
				SlotSymbol.Scatter, SlotSymbol.Scatter, SlotSymbol.Scatter,
				SlotSymbol.Bell, SlotSymbol.Plum, SlotSymbol.Cherry,
				SlotSymbol.Plum, SlotSymbol.Cherry, SlotSymbol.Bell));
			Assert.False(lines.HasWon);
			Assert.Equal(0, lines.CalcTotalWin());
			Assert.True(lines.WinAlert);
		}

		[Fact]
		public void OnlyTheChosenLinesPay()
		{
			PayLines lines = new PayLines();
			lines.LineCount = 1;
			lines.Einsatz = 40;
			lines.CalculateWinning(Matrix(
				SlotSymbol.Star, SlotSymbol.Star, SlotSymbol.Star,
				SlotSymbol.Bell, SlotSymbol.Plum, SlotSymbol.Cherry,
				SlotSymbol.Plum, SlotSymbol.Cherry, SlotSymbol.Bell));
			Assert.False(lines.HasWon);
			lines.LineCount = 2;
			lines.CalculateWinning(Matrix(
				SlotSymbol.Star, SlotSymbol.Star, SlotSymbol.Star,
				SlotSymbol.Bell, SlotSymbol.Plum, SlotSymbol.Cherry,
				SlotSymbol.Plum, SlotSymbol.Cherry, SlotSymbol.Bell));
			Assert.Equal(40 * 20, lines.CalcTotalWin());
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
			Assert.Equal(120, logic.Einsatz);
			logic.PunkteKonto = 0;
			logic.UpdateFreispiele(1);
			Assert.True(logic.CanPlay);
		}

		[Fact]
		public void GambleTimeCountsTheDoublingsToTheLimit()
		{
			PlayerLogic logic = new PlayerLogic();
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
