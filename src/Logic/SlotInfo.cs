namespace Take5.Logic
{
	public class SlotInfo
	{
		/// <summary>
		/// The symbol's asset name under Symbols/Low, for example "seven".
		/// </summary>
		public static string SlotSymbolName(SlotSymbol symbol)
		{
			return symbol.ToString().ToLowerInvariant();
		}
	}
}
