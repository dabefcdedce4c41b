/*
 * Holds four product identifiers whose prices sit at the same array index, and gets each
 * identifier's display text from the localization lookup.
 */
using System;
namespace Take5.Logic.AztecBlaster
{
	class ProductHelper
	{
		public static string[] ProductID = new string[] {
			"spark_winline_2",
			"spark_winline_3",
			"spark_winline_4",
			"spark_winline_5"
		};
		public static int[] ProductPrice = new int[] { 5000, 10000, 15000, 20000 };

		public static string ProductDisplayName(String productID)
		{
			return RENNONEX.Core.Localization.MultiLanguageSupport.GetLocalizedString(productID);
		}
	}
}
