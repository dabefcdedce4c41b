/*
 * Builds spin results from reel strips and a weighted multiplier pool. Initialize loads the strips
 * from a content file and fills the pool, and nothing here works before it runs. Generate gives
 * each matrix line three consecutive symbols from its own strip at a random start and stores that
 * start in ReelIndex, while RandomMultiplier draws from the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using Microsoft.Xna.Framework;
using RENNONEX.Core.RNG;

namespace Take5.Logic
{
	public class PARS
	{
		/// <summary>
		/// die 5 Reelstreifen die diese Maschine verwendet
		/// </summary>
		private List<int>[] vReels = new List<int>[5];

		private List<int> multiplier = new List<int>();

		/// <summary>
		/// Each line of the file becomes the strip of the next reel, as semicolon-separated integer
		/// symbol codes, and reading stops when Peek sees no further character.
		/// </summary>
		private void LoadParsheet()
		{
			using (Stream s = TitleContainer.OpenStream("Content/parsheet.dat"))
			using (StreamReader sr = new StreamReader(s))
			{
				int reel = 0;
				do
				{
					vReels[reel] = new List<int>();
					string[] symbols = sr.ReadLine().Split(new char[] { ';' });
					foreach (String symbol in symbols)
					{
						vReels[reel].Add(int.Parse(symbol));
					}
					reel++;
				} while (sr.Peek() > 0);
			}
		}

		/// <summary>
		/// Fills a weighted pool of 40 entries (26 ones, 5 twos, 2 threes, two each of 4 to 6, one
		/// 7), then swaps each entry with a random different position.
		/// </summary>
		private void LoadMultiplier()
		{
			for (int i = 0; i < 18; i++)
			{
				multiplier.Add(1);
			}
			for (int i = 0; i < 5; i++)
			{
				multiplier.Add(2);
			}
			for (int i = 0; i < 2; i++)
			{
				multiplier.Add(3);
			}
			for (int i = 0; i < 8; i++)
			{
				multiplier.Add(1);
			}
			for (int i = 0; i < 2; i++)
			{
				multiplier.Add(4);
				multiplier.Add(5);
				multiplier.Add(6);
			}
			multiplier.Add(7);
			// Without this pass the pool would stay in its fixed build order.
			for (int i = 0; i < multiplier.Count; i++)
			{
				int j = CasinoRNG.GetNumber(0, multiplier.Count);
				while (j == i)
				{
					j = CasinoRNG.GetNumber(0, multiplier.Count);
				}

				int tmp = multiplier[i];
				multiplier[i] = multiplier[j];
				multiplier[j] = tmp;
			}
		}

		/// <summary>
		/// Lädt die Reelstreifen und die Multiplikatoren
		/// </summary>
		/// <param name="reelCount"></param>
		/// <param name="reelLength"></param>
		public void Initialize(int reelCount, int reelLength)
		{
			LoadParsheet();
			LoadMultiplier();
		}

		/// <summary>
		/// Erstellt eine Slotline.
		/// </summary>
		/// <returns></returns>
		public void RandomReelStops(int line, SlotMatrix matrix, bool feature)
		{
			int randomIndex = -1;
			int[] slotLine = new int[3];
			this.Generate(line, slotLine, ref randomIndex, feature);
			matrix.ReelIndex[line] = randomIndex;
			for (int reel = 0; reel < matrix.ReelLength; reel++)
			{
				matrix.SetValues(line, reel, (SlotSymbol)slotLine[reel]);
			}
		}


		/// <summary>
		/// Copies a run of the given reel's strip into stripe, wrapping past its end. A reelIndex
		/// of -1 picks a random start, and any other value starts reelLength places earlier. With
		/// 20 symbols, reelLength 3, reelIndex 5 and six slots, positions 2 to 7 are copied and
		/// reelIndex ends at 5, the first of the last three.
		/// </summary>
		public void GenerateStripe(int[] stripe, int line, int reelLength, ref int reelIndex)
		{
			int slotIndex = 0;
			if (reelIndex == -1)
			{
				reelIndex = CasinoRNG.GetNumber(0, vReels[line].Count);
			}
			else
			{
				reelIndex = reelIndex - reelLength;
			}
			if (reelIndex < 0)
			{
				reelIndex = vReels[line].Count + reelIndex;
			}


			while (slotIndex <= stripe.GetUpperBound(0))
			{
				// The chunking by reelLength does not change the order, because slots are filled
				// one strip position after another.
				for (int reel = 0; reel < reelLength; reel++)
				{
					if (reelIndex >= vReels[line].Count)
					{
						reelIndex -= vReels[line].Count;
					}
					stripe[slotIndex] = vReels[line][reelIndex];
					slotIndex++;
					reelIndex++;
					if (slotIndex > stripe.GetUpperBound(0))
					{
						break;
					}
				}
			}
			reelIndex = reelIndex - reelLength;
			if (reelIndex < 0)
			{
				reelIndex = vReels[line].Count + reelIndex;
			}
		}

		public void Generate(SlotMatrix matrix, bool feature)
		{
			for (int i = 0; i < matrix.ReelCount; i++)
			{
				RandomReelStops(i, matrix, feature);
			}
		}

		/// <summary>
		/// Depends on LoadMultiplier having filled the pool, since the list is empty before
		/// Initialize.
		/// </summary>
		public int RandomMultiplier()
		{
			return multiplier[CasinoRNG.GetNumberRange(0, multiplier.Count)];
		}

		/// <summary>
		/// The start is also handed back through reelIndex, and three symbols are read from it,
		/// with the read position returning to 0 at the strip's end.
		/// </summary>
		private void Generate(int line, int[] slotLine, ref int reelIndex, bool feature)
		{
			int slotIndex = CasinoRNG.GetNumber(0, vReels[line].Count - 3);
			reelIndex = slotIndex;
			for (int row = 0; row < 3; row++)
			{
				slotLine[row] = vReels[line][slotIndex];
				slotIndex++;
				if (slotIndex >= vReels[line].Count)
				{
					slotIndex = 0;
				}
			}
		}
	}
}
