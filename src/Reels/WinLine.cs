/*
 * Draws one pay line during the win show: the line's shape texture and a yellow edge frame on each
 * cell of the line, all tinted with the widget's fade colour. Start and Stop fade the widget in or
 * out and set or clear the lights flags of the matching SlotLine cells. The cells come from
 * PayLine.ToSlotMap written into a fresh 3x3 map.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using RENNONEX.Core.Interfaces;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Widgets;

using Take5.Logic;

namespace Take5.Reels
{
	/// <summary>
	/// Shows one pay line: its shape and the edge lights of its won cells.
	/// </summary>
	public class WinLine : Widget
	{
		WinLines winLines;
		PayLine payLine;
		List<SlotLine> slotLines;
		Texture2D texture;

		static TimeSpan fadeTime = TimeSpan.FromMilliseconds(150);

		public WinLine(IWidgetManager manager, IWidget parent, WinLines winLines, PayLine payLine, PayLines payLines, List<SlotLine> slotLines) : base(manager, parent)
		{
			this.winLines = winLines;
			this.payLine = payLine;
			this.slotLines = slotLines;
		}

		public void Start()
		{
			FadeInTransition(fadeTime);
			SetLights(true);
		}

		public void Stop()
		{
			FadeOutTransition(fadeTime);
			SetLights(false);
		}

		public override void LoadContent(ContentManager content)
		{
			texture = content.Load<Texture2D>(payLine.Line <= 3 ? "Textures/Winlines/Winline123" : "Textures/Winlines/Winline" + payLine.Line);
			base.LoadContent(content);
		}

		public override void UnLoadContent()
		{
			texture = null;
			base.UnLoadContent();
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			int[,] map = WonCells();
			SpriteBatchExtension.Begin(spriteBatch);
			try {
				spriteBatch.Draw(texture, LinePositions.Position(payLine.Line) + Slotmachine.Offset, FadeColor);
				for (int reel = 0; reel < 3; reel++) {
					for (int row = 0; row < 3; row++) {
						// Each frame sits at its reel's cell position shifted by the screen
						// scroll, the same shift the shape gets.
						if (map[reel, row] != 0)
							SlotLine.DrawFrame(spriteBatch, winLines.textureLight, new Vector2(slotLines[reel].SlotX, slotLines[reel].SlotY(row)) + Slotmachine.Offset, FadeColor);
					}
				}
			}
			finally {
				spriteBatch.End();
			}
			base.Draw(spriteBatch);
		}

		int[,] WonCells()
		{
			int[,] map = new int[3, 3];
			// With border false, each cell of the line gets 1, so any non-zero entry marks a cell
			// on the line.
			payLine.ToSlotMap(ref map, false, winLines.Feature);
			return map;
		}

		void SetLights(bool value)
		{
			int[,] map = WonCells();
			for (int reel = 0; reel < 3; reel++) {
				for (int row = 0; row < 3; row++) {
					if (map[reel, row] != 0)
						slotLines[reel].lights[row] = value;
				}
			}
		}
	}
}
