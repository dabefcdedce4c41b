using System.Collections.Generic;
using Take5.Objects;
using Take5.Reels;

namespace Take5.Logic
{
	/// <summary>
	/// One pay line: its three symbols from the matrix, and its win when all three are the same
	/// symbol other than the scatter.
	/// </summary>
	public class PayLine
	{
		/// <summary>
		/// Pays for three of a kind, times the stake per line, in the order of SlotSymbol; the
		/// scatter pays on no line.
		/// </summary>
		private static int[] payTable = new int[] { 100, 50, 40, 20, 15, 10, 10, 5, 0 };

		private int line;
		private PayLines lines;
		private int lineCount;
		private byte[,] map;
		private SlotSymbol[] symbols = new SlotSymbol[3];
		private bool lineWon;

		public int Line
		{
			get { return line; }
		}

		public bool LineWon
		{
			get { return lineWon; }
		}

		public int WinCount
		{
			get { return lineWon ? symbols.Length : 0; }
		}

		public SlotSymbol WinSymbol
		{
			get { return symbols[0]; }
		}

		/// <summary>
		/// The table's pay divided by the line count, so that the total stake times it pays the
		/// table times the stake per line.
		/// </summary>
		public float Multiplier
		{
			get { return lineWon ? (float)payTable[(int)WinSymbol] / lineCount : 0f; }
		}

		public PayLine(int line, PayLines lines, int lineCount)
		{
			this.line = line;
			this.lines = lines;
			this.lineCount = lineCount;
			this.map = lines.LineMap(line - 1);
		}

		public void FromSlotMatrix(SlotMatrix matrix)
		{
			for (int reel = 0; reel < 3; reel++)
			{
				for (int row = 0; row < 3; row++)
				{
					if (map[reel, row] == 1)
					{
						symbols[reel] = matrix[reel, row];
					}
				}
			}
		}

		/// <summary>
		/// The i-th symbol along the line, from the left.
		/// </summary>
		public SlotSymbol Symbol(int i)
		{
			return symbols[i];
		}

		public bool CalculateWinning(int lineCount)
		{
			this.lineCount = lineCount;
			lineWon = symbols[0] != SlotSymbol.Scatter && symbols[1] == symbols[0] && symbols[2] == symbols[0];
			return lineWon;
		}

		public void Reset()
		{
			lineWon = false;
		}

		/// <summary>
		/// Marks the line's cells with 1, or with 2 for a win-alert border when border is asked
		/// for and the pay lines show one.
		/// </summary>
		public void ToSlotMap(ref int[,] slotMap, bool border, bool feature)
		{
			for (int reel = 0; reel < 3; reel++)
			{
				for (int row = 0; row < 3; row++)
				{
					if (map[reel, row] == 1)
					{
						slotMap[reel, row] = border && lines.WinAlertBorder ? 2 : 1;
					}
				}
			}
		}

		public void ToAnimationMap(ref int[,] animationMap, bool border, bool feature)
		{
			ToSlotMap(ref animationMap, border, feature);
		}

		public void ToAnimationList(List<SlotAnimationType> list, Slotmachine slotmachine)
		{
			SlotAnimationType type = AnimationHelper.WinPatternToType(WinSymbol, WinCount);
			if (!list.Contains(type))
			{
				list.Add(type);
			}
			if (lines.WinAlertBorder && !list.Contains(SlotAnimationType.WinalertBorder))
			{
				list.Add(SlotAnimationType.WinalertBorder);
			}
		}
	}
}
