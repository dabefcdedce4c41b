namespace Take5.Logic
{
	/// <summary>
	/// Symbols of the reel strips; 0 to 7 follow AnimationHelper's symbolMap. Scatter pays on no
	/// line.
	/// </summary>
	public enum SlotSymbol
	{
		Seven,
		Bell,
		Star,
		Melon,
		Plum,
		Lemon,
		Orange,
		Cherry,
		Scatter
	}
}
