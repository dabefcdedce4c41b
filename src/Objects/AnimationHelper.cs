/*
 * Static tables that map animation types to asset names and frame counts, and winning symbols to
 * animation types.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using RENNONEX.Core;
using SpriteSheetRuntime;
using RENNONEX.Core.Widgets;

using Take5.Logic;

namespace Take5.Objects
{
    public class AnimationHelper
    {
        /// <summary>
        /// Indexed by type value plus one, like frames, so slot 0 belongs to value -1.
        /// </summary>
        private static string[] names = new string[]
        {
            "",
            "",
            "",
			"",
			"",
			"",
			"",
			"",
			"",
            "", 

        };

		private static SlotAnimationType[,] symbolMap = new SlotAnimationType[,] {
			{ SlotAnimationType.Seven, SlotAnimationType.Seven },
			{ SlotAnimationType.Bell, SlotAnimationType.Bell},
			{ SlotAnimationType.Star, SlotAnimationType.Star},
			{ SlotAnimationType.Melon, SlotAnimationType.Melon},
			{ SlotAnimationType.Plum, SlotAnimationType.Plum},
			{ SlotAnimationType.Lemon, SlotAnimationType.Lemon},
			{ SlotAnimationType.Orange, SlotAnimationType.Orange},
			{ SlotAnimationType.Cherry, SlotAnimationType.Cherry}
		};


		/// <summary>
		/// Example: a type with value 0 reads frames[1], which is 15 frames.
		/// </summary>
		private static int[] frames = new int[]
		{
			0,
            15,
            15,
            15,
            15,
            15,
            15,
            15,
            15

		};



		public static string AnimationAssetName(SlotAnimationType type)
		{
			return AnimationHelper.names [(int)type + 1]; 
		}

        public static int AnimationFrameCount(SlotAnimationType type)
        {
            return AnimationHelper.frames[(int)type + 1];
        }

		public static SlotAnimationType WinPatternToType(SlotSymbol symbol, bool large)
		{
			return AnimationHelper.symbolMap [(int)symbol, large ? 1 : 0];
		}

		/// <summary>
		/// Five or more wins select the large column; 4 wins reads column 0 and 5 reads column 1.
		/// Both columns hold the same type in every row.
		/// </summary>
		public static SlotAnimationType WinPatternToType(SlotSymbol symbol, int winCount)
		{
			return WinPatternToType (symbol, winCount > 4);
		}


    }
}
