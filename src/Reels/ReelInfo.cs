namespace Take5.Reels
{
	/// <summary>
	/// The reel area: three reels between the line markers (x 126 to 1152), three rows between y 138
	/// and 624, so that the markers sit on the row centres.
	/// </summary>
	public class ReelInfo
	{
		public const int Left = 126;
		public const int Top = 138;
		public const int Width = 342;
		public const int Height = 162;
	}
}
