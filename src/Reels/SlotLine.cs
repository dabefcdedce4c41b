using System;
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
	/// One reel. It shows the first three symbols of its stripe; a spin fills a longer stripe that
	/// ends on the result and scrolls through it down to those three.
	/// </summary>
	public class SlotLine : Widget
	{
		/// <summary>
		/// Cells a second while spinning.
		/// </summary>
		const float speed = 24f;

		int reel;
		PARS pars;
		int[] stripe = new int[3];
		float position;
		bool spinning;
		float time;
		bool[] shake = new bool[3];
		/// <summary>
		/// Cells whose light a showing WinLine draws.
		/// </summary>
		internal bool[] lights = new bool[3];

		Texture2D[] textureSymbols = new Texture2D[9];
		Texture2D textureLight;

		public int SlotX
		{
			get { return ReelInfo.Left + reel * ReelInfo.Width; }
		}

		public bool Spinning
		{
			get { return spinning; }
		}

		public SlotLine(IWidgetManager manager, IWidget parent, int reel, PARS pars) : base(manager, parent)
		{
			this.reel = reel;
			this.pars = pars;
			int reelIndex = -1;
			pars.GenerateStripe(stripe, reel, stripe.Length, ref reelIndex);
		}

		public int SlotY(int row)
		{
			return ReelInfo.Top + row * ReelInfo.Height;
		}

		/// <summary>
		/// Spins to the strip position reelIndex; later reels run longer, so they stop one after
		/// another.
		/// </summary>
		public void Spin(int reelIndex)
		{
			stripe = new int[27 + 9 * reel];
			// GenerateStripe starts one row before the index it is given.
			reelIndex += 3;
			pars.GenerateStripe(stripe, reel, 3, ref reelIndex);
			position = stripe.Length - 3;
			spinning = true;
		}

		public void SetAnimation(int row, bool value)
		{
			shake[row] = value;
		}

		public bool Light(int row)
		{
			return lights[row];
		}

		public void DrawLight(SpriteBatch spriteBatch, int row, bool batch)
		{
			if (batch)
				SpriteBatchExtension.Begin(spriteBatch);
			try {
				DrawFrame(spriteBatch, textureLight, new Vector2(SlotX, SlotY(row)) + Slotmachine.Offset, FadeColor);
			}
			finally {
				if (batch)
					spriteBatch.End();
			}
		}

		/// <summary>
		/// The edge light of a cell: a 4 pixel frame around it.
		/// </summary>
		internal static void DrawFrame(SpriteBatch spriteBatch, Texture2D texture, Vector2 position, Color color)
		{
			int x = (int)position.X;
			int y = (int)position.Y;
			Color light = Color.Yellow * (color.A / 255f);
			spriteBatch.Draw(texture, new Rectangle(x, y, ReelInfo.Width, 4), light);
			spriteBatch.Draw(texture, new Rectangle(x, y + ReelInfo.Height - 4, ReelInfo.Width, 4), light);
			spriteBatch.Draw(texture, new Rectangle(x, y, 4, ReelInfo.Height), light);
			spriteBatch.Draw(texture, new Rectangle(x + ReelInfo.Width - 4, y, 4, ReelInfo.Height), light);
		}

		public override void LoadContent(ContentManager content)
		{
			for (int i = 0; i < textureSymbols.Length; i++) {
				textureSymbols[i] = content.Load<Texture2D>("Symbols/Low/" + SlotInfo.SlotSymbolName((SlotSymbol)i));
			}
			textureLight = content.Load<Texture2D>("Core/Textures/blank");
			base.LoadContent(content);
		}

		public override void Update(GameTime gameTime)
		{
			time += (float)gameTime.ElapsedGameTime.TotalSeconds;
			if (spinning) {
				position -= speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
				if (position <= 0) {
					position = 0;
					spinning = false;
				}
			}
			base.Update(gameTime);
		}

		/// <summary>
		/// Draws the cells in view, cut at the top and bottom of the reel area; a shaking cell moves
		/// a few pixels to and fro.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch)
		{
			SpriteBatchExtension.Begin(spriteBatch);
			try {
				int first = (int)position;
				for (int i = first; i <= first + 3 && i < stripe.Length; i++) {
					Texture2D texture = textureSymbols[stripe[i]];
					float y = (i - position) * ReelInfo.Height;
					int top = (int)Math.Max(0, -y);
					int bottom = (int)Math.Min(texture.Height, 3 * ReelInfo.Height - y);
					if (bottom <= top)
						continue;
					float x = !spinning && shake[i] ? 3f * (float)Math.Sin(time * 40) : 0f;
					Vector2 pos = new Vector2(SlotX + x, ReelInfo.Top + y + top) + Slotmachine.Offset;
					spriteBatch.Draw(texture, pos, new Rectangle(0, top, texture.Width, bottom - top), FadeColor);
				}
			}
			finally {
				spriteBatch.End();
			}
			base.Draw(spriteBatch);
		}
	}
}
