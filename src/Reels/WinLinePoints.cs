/*
 * Draws the win-line number markers: five 43x44 tiles cut from one texture, each drawn in a left
 * column and again 1069 pixels to the right. Source rectangles and positions are fixed in the
 * constructor, so only the texture is loaded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using RENNONEX.Core;
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Widgets;
using RENNONEX.Core.SpriteBatchExt;

namespace Take5.Reels
{
	public class WinLinePoints : Widget
	{
		#region private / protected
		Texture2D texture;
		const int itemWidth = 43;
		const int itemHeight = 44;

		const int leftX = 115;
		const int rightX = 1126;

		Rectangle[] srcRects = new Rectangle[5];

		Vector2[] drawPositions = new Vector2[10];
		#endregion

		public bool Enabled = true;

		public WinLinePoints (IWidgetManager manager, IWidget parent) : base(manager, parent)
		{
			InitSrcRects ();
			InitDrawPositions ();
		}


		public override void LoadContent (ContentManager content)
		{
			texture = content.Load<Texture2D> ("Spark/Textures/winlines/winlinepoints");
			base.LoadContent (content);

		}

		public override void UnLoadContent ()
		{
			texture = null;
			base.UnLoadContent ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			SpriteBatchExtension.Begin (spriteBatch);
			try
            {

                // Tile i is drawn at drawPositions[i]; the right column repeats the same tiles at
                // index i + 5.
                for (int i = 0; i < 5; i++)
                {
                    spriteBatch.Draw(texture, drawPositions[i], srcRects[i], FadeColor);
                }

                for (int i = 5; i < 10; i++)
                {
                    spriteBatch.Draw(texture, drawPositions[i], srcRects[i - 5], FadeColor);
                }
			}
			finally
			{
				spriteBatch.End ();
			}

			base.Draw (spriteBatch);
		}

		/// <summary>
		/// Tiles are stacked in a single column, so tile i starts at y = 44 * i; tile 3, for
		/// example, is (0, 132, 43, 44).
		/// </summary>
		protected void InitSrcRects()
		{
			int x = 0;
			int y = 0;


			for (int i = 0; i < 5; i++)
            {
                srcRects[i] = new Rectangle(x, y, itemWidth, itemHeight);
                y += itemHeight;
			}
		}

		protected void InitDrawPositions()
		{
			// Left markers sit at x 83 and the right copies at 83 + 1069 = 1152. The y values are
			// not in ascending order, so tile order does not follow screen order.
			drawPositions [0] = new Vector2 (83, 360);
			drawPositions [1] = new Vector2 (83, 197);
			drawPositions [2] = new Vector2 (83, 520);
			drawPositions [3] = new Vector2 (83, 141);
			drawPositions [4] = new Vector2 (83, 582);
            drawPositions[5] = drawPositions[0] + new Vector2(1069, 0);
            drawPositions[6] = drawPositions[1] + new Vector2(1069, 0);
            drawPositions[7] = drawPositions[2] + new Vector2(1069, 0);
            drawPositions[8] = drawPositions[3] + new Vector2(1069, 0);
            drawPositions[9] = drawPositions[4] + new Vector2(1069, 0);

        }
	}
}
