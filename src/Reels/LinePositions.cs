using Microsoft.Xna.Framework;

namespace Take5.Reels
{
	/// <summary>
	/// Where the shape of pay line 1 to 5 is drawn: lines 1 to 3 as a bar through the middle, top
	/// and bottom row, lines 4 and 5 over the whole reel area.
	/// </summary>
	public class LinePositions
	{
		private static Vector2[] positions = new Vector2[] {
			new Vector2(ReelInfo.Left, ReelInfo.Top + ReelInfo.Height * 3 / 2 - 6),
			new Vector2(ReelInfo.Left, ReelInfo.Top + ReelInfo.Height / 2 - 6),
			new Vector2(ReelInfo.Left, ReelInfo.Top + ReelInfo.Height * 5 / 2 - 6),
			new Vector2(ReelInfo.Left, ReelInfo.Top),
			new Vector2(ReelInfo.Left, ReelInfo.Top)
		};

		public static Vector2 Position(int line)
		{
			return positions[line - 1];
		}
	}
}
