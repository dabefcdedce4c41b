/*
 * Evaluates every pay line of a spin. The constructor makes one PayLine per map from
 * PayLineMapper, numbered from 1, and setting LineCount rebuilds the list with that many lines.
 * CalculateWinning resets the lines, has each one read the matrix and test for a win, and sets the
 * feature flag. Totals, win flags and the map and animation exports then read each line's LineWon.
 * Einsatz must be set before totals or win thresholds are read.
 */
using System;
using System.Collections.Generic;
using Take5.Reels;
using Take5.Objects;

namespace Take5.Logic
{
	/// <summary>
	/// collection of all paylines
	/// </summary>
	public class PayLines
	{
		private List<PayLine> items;
		private List<byte[,]> maps;
		private int winCount;
		private bool feature;

		public int LineCount 
		{
			get
			{
				return items.Count;
			}
			set
			{
				this.UpdateWinLines(value);
			}
		}

		public float Einsatz { get; set; }
		public float EinsatzLinie { get; set; }
		public bool WinAlert
		{
			get
			{
				return BigWin || SuperBigWin || feature;
			}
		}
		public bool WinAlertBorder
		{
			get
			{
				return WinAlert;
			}
		}

		public byte[,] LineMap(int index)
		{
			return maps[index];
		}



		public PayLines()
		{
			this.items = new List<PayLine>();
			this.maps = new List<byte[,]>();
			PayLineMapper.LineMaps(maps);
			for (int i = 0; i < maps.Count; i++)
			{
				PayLine line = new PayLine(i + 1, this, 5);
				this.items.Add(line);
			}
		}

		/// <summary>
		/// Feature needs three or more scatters, and Reset clears it first so that a spin without
		/// them leaves it false.
		/// </summary>
		public void CalculateWinning(SlotMatrix matrix)
		{
			this.winCount = 0;
			this.Reset();
			for (int i = 0; i < this.items.Count; i++)
			{
				this.items[i].FromSlotMatrix(matrix);
				if (this.items[i].CalculateWinning(LineCount))
				{
					this.winCount++;
				}
			}
			feature = matrix.ScatterCount > 2;
		}

		/// <summary>
		/// Berechnung des Gesamtgewinns 
		/// </summary>
		/// <returns></returns>
		public int CalcTotalWin()
		{
			int result = 0;
			foreach (PayLine item in this.items)
			{
				if (item.LineWon)
				{
					result = result + (int)Math.Round(item.Multiplier * Einsatz);
				}
			}
			return result;
		}

		/// <summary>
		/// The whole map is zeroed first so that cells from an earlier spin don't remain, and then
		/// won lines mark their cells using the feature argument rather than the stored flag.
		/// </summary>
		public void ToSlotMap(ref int[,] slotMap, bool feature)
		{
			for (int x = slotMap.GetLowerBound(0); x <= slotMap.GetUpperBound(0); x++)
			{
				for (int y = slotMap.GetLowerBound(1); y <= slotMap.GetUpperBound(1); y++)
				{
					slotMap[x, y] = 0;
				}
			}
			for (int i = 0; i < this.items.Count; i++)
			{
				if (this.items[i].LineWon)
				{
					this.items[i].ToSlotMap(ref slotMap, false, feature);
				}
			}
		}

		public void ToAnimationMap(ref int[,] animationMap, bool feature)
		{
			for (int x = animationMap.GetLowerBound(0); x <= animationMap.GetUpperBound(0); x++)
			{
				for (int y = animationMap.GetLowerBound(1); y <= animationMap.GetUpperBound(1); y++)
				{
					animationMap[x, y] = 0;
				}
			}
			for (int i = 0; i < this.items.Count; i++)
			{
				if (this.items[i].LineWon)
				{
					this.items[i].ToAnimationMap(ref animationMap, false, feature);
				}
			}
		}

		public void ToAnimationList(List<SlotAnimationType> list, Slotmachine slotmachine)
		{
			foreach (PayLine item in items)
			{
				if (item.LineWon)
				{
					item.ToAnimationList(list, slotmachine);
				}
			}
		}

		public PayLine this[int index]
		{
			get
			{
				return this.items[index];
			}
		}

		public List<PayLine> GetWinLines()
		{
			List<PayLine> result = new List<PayLine>();
			for (int i = 0; i < items.Count; i++)
			{
				if (this.items[i].LineWon)
				{
					result.Add(this.items[i]);
				}
			}
			return result;
		}

		public void Reset()
		{
			foreach (PayLine item in this.items)
			{
				item.Reset();
			}
			feature = false;
		}

		public int Count
		{
			get { return this.items.Count; }
		}

		public int WinCount
		{
			get { return winCount; }
		}

		public bool HasWon
		{
			get { return WinCount > 0; }
		}

		/// <summary>
		/// Highest WinCount of any line, or 0 when the list is empty.
		/// </summary>
		public int MaxWinCount
		{
			get
			{
				int result = 0;
				foreach (PayLine line in this.items)
				{
					if (line.WinCount > result)
					{
						result = line.WinCount;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// True when every won line has this symbol, and also true when no line has won.
		/// </summary>
		public bool WinSymbolIs(SlotSymbol symbol)
		{
			foreach (PayLine line in this.items)
			{
				if (line.LineWon)
				{
					if (line.WinSymbol != symbol)
					{
						return false;
					}
				}
			}
			return true;
		}

		public bool FiveOfAKind
		{
			get { return MaxWinCount > 4; }
		}

		/// <summary>
		/// Recomputes the total on each read, so with a bet of 40 a total of 800 gives a ratio of
		/// 20 and counts. Any SuperBigWin is also a BigWin.
		/// </summary>
		public bool BigWin
		{
			get
			{
				float result = CalcTotalWin();
				return result / Einsatz >= 20.0f;
			}
		}

		public bool SuperBigWin
		{
			get
			{
				float result = CalcTotalWin();
				return result / Einsatz >= 50.0f;
			}
		}


		/// <summary>
		/// Unlike the constructor, the line count comes from the caller rather than from the number
		/// of maps, and it is passed to each PayLine in place of 5.
		/// </summary>
		protected void UpdateWinLines(int lineCount)
		{
			this.items.Clear();
			this.maps = new List<byte[,]>();
			PayLineMapper.LineMaps(this.maps);
			for (int i = 0; i < lineCount; i++)
			{
				PayLine line = new PayLine(i + 1, this, lineCount);
				this.items.Add(line);
			}
		}
	}


}
