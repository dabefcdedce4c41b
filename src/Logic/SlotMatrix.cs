namespace Take5.Logic
{
	/// <summary>
	/// The symbols in view: ReelCount reels ("lines" in PARS) of ReelLength rows each.
	/// </summary>
	public class SlotMatrix
	{
		private SlotSymbol[,] values;

		/// <summary>
		/// The strip position of each reel's top row.
		/// </summary>
		public int[] ReelIndex;

		public int ReelCount
		{
			get { return 3; }
		}

		public int ReelLength
		{
			get { return 3; }
		}

		public SlotMatrix()
		{
			values = new SlotSymbol[ReelCount, ReelLength];
			ReelIndex = new int[ReelCount];
		}

		public void SetValues(int line, int row, SlotSymbol symbol)
		{
			values[line, row] = symbol;
		}

		public SlotSymbol this[int line, int row]
		{
			get { return values[line, row]; }
		}

		public int ScatterCount
		{
			get
			{
				int result = 0;
				foreach (SlotSymbol symbol in values)
				{
					if (symbol == SlotSymbol.Scatter)
					{
						result++;
					}
				}
				return result;
			}
		}
	}
}
