using System.Collections.Generic;

namespace Take5.Logic
{
	/// <summary>
	/// The five pay line maps [reel, row], 1 on the cells of the line, in the order of the line
	/// markers: middle, top, bottom, top left to bottom right, bottom left to top right.
	/// </summary>
	public class PayLineMapper
	{
		private static int[][] rows = new int[][] {
			new int[] { 1, 1, 1 },
			new int[] { 0, 0, 0 },
			new int[] { 2, 2, 2 },
			new int[] { 0, 1, 2 },
			new int[] { 2, 1, 0 }
		};

		public static void LineMaps(List<byte[,]> maps)
		{
			foreach (int[] line in rows)
			{
				byte[,] map = new byte[3, 3];
				for (int reel = 0; reel < 3; reel++)
				{
					map[reel, line[reel]] = 1;
				}
				maps.Add(map);
			}
		}
	}
}
