using System.Collections.Generic;
using Microsoft.Xna.Framework;

using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Widgets;

namespace Take5.Reels
{
	/// <summary>
	/// The game screen: it creates the parts of the game and joins them.
	/// </summary>
	public class Slotmachine : Widget
	{
		/// <summary>
		/// Scroll of the whole screen, set by the gamble ladder.
		/// </summary>
		public static Vector2 Offset;

		public List<SlotLine> SlotLines = new List<SlotLine>();

		public Slotmachine(IWidgetManager manager, IWidget parent) : base(manager, parent)
		{
		}
	}
}
