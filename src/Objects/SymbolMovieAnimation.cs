/*
 * Plays a slot animation from a sprite sheet. LoadContent loads the sheet and takes the frame size
 * from its first frame, and the inherited Update picks the frame that the Draw overloads render.
 * Every overload draws nothing during the loop pause, while disabled, or before a frame is set.
 * With batch true an overload wraps its single draw in its own Begin and End; with false the
 * caller must already have begun the batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Interfaces;

namespace Take5.Objects
{
	public class SymbolMovieAnimation : SlotAnimation
	{	
		internal SpriteSheet sheet;
		private string sheetName;
		
		/// <summary>
		/// Only the first Draw overload reads this; the others always alpha-blend.
		/// </summary>
		public bool BlendAdditive;
		
		/// <summary>
		/// Tint used by the first Draw overload; subclasses can override it.
		/// </summary>
		protected virtual Color Color 
		{
			get { return Color.White; }
		}
		
		public SymbolMovieAnimation (string sheetName, int frameCount, int fps): base(frameCount)
		{
			this.sheetName = sheetName;
			animationFramesPerSecond = fps;	
		}
		
		public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
		{
			sheet = content.Load<SpriteSheet>(sheetName);
			// Setting Width and Height here is what gives Scale its offset, so Scale should be
			// assigned after loading.
			Width = sheet.SourceRectangle(0).Width;
			Height = sheet.SourceRectangle(0).Height;
			isLoaded = true;
		}

		public override void ReleaseContent ()
		{
			sheet = null;
			base.ReleaseContent ();
		}

        /// <summary>
        /// The copy shares the loaded sheet and needs no LoadContent. It receives only the sheet
        /// name, frame count, fps and size, so Scale, draw offsets, LoopAt, delays and
        /// BlendAdditive start at their defaults.
        /// </summary>
        public SymbolMovieAnimation Clone()
		{
			SymbolMovieAnimation anim = new SymbolMovieAnimation(this.sheetName, this.animationFrameCount, this.animationFramesPerSecond);
			anim.sheet = sheet;
			anim.Width = Width;
			anim.Height = Height;
			anim.isLoaded = true;
			return anim;
		}

        public override void Draw(SpriteBatch spriteBatch, Vector2 drawPosition, bool batch)
        {
            if (this.loopwait.Enabled)
                return;

            if ((Enabled) && (animationIndex >= 0))
            {

                Vector2 drawVector = drawPosition;
                drawVector.X = drawVector.X + this.DrawOffsetX;
                drawVector.Y = drawVector.Y + this.DrawOffsetY;
                if (batch)
                {
                    SpriteBatchExtension.Begin(spriteBatch, SpriteSortMode.Deferred, this.BlendAdditive ? BlendState.Additive : BlendState.AlphaBlend);
                }
                // The finally block ends a batch that this call began even if Draw throws, so a
                // later Begin does not meet an open batch.
                try
                {
                       spriteBatch.Draw(this.sheet.Texture, drawVector + this.scaleOffset, this.sheet.SourceRectangle(animationIndex), this.Color, this.Rotation, Vector2.Zero, this.Scale, SpriteEffects.None, 0.0f);

                }
                finally
                {
                    if (batch)
                    {
                        spriteBatch.End();
                    }
                }
            }
        }


        public void Draw(SpriteBatch spriteBatch, Vector2 drawPosition, Color fadeColor, bool batch)
        {
            if (this.loopwait.Enabled)
                return;

            if ((Enabled) && (animationIndex >= 0))
            {
                Vector2 drawVector = drawPosition;
                drawVector.X = drawVector.X + this.DrawOffsetX;
                drawVector.Y = drawVector.Y + this.DrawOffsetY;
                if (batch)
                {
                    SpriteBatchExtension.Begin(spriteBatch);
                }
                try
                {
                    spriteBatch.Draw(this.sheet.Texture, 
                        drawVector + this.scaleOffset, 
                        this.sheet.SourceRectangle(this.animationIndex), fadeColor, this.Rotation, Vector2.Zero, this.Scale, SpriteEffects.None, 0.0f);

                }
                finally
                {
                    if (batch)
                    {
                        spriteBatch.End();
                    }
                }
            }
        }

        /// <summary>
        /// Crops the current frame vertically: srcRect.Y is an offset inside the frame and
        /// srcRect.Height is the number of rows kept, while its X and Width are ignored. Example: a
        /// frame at Y 200 with srcRect Y 20 and Height 50 draws rows 220 to 269.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 drawPosition, Rectangle srcRect,Color fadeColor, bool batch)
        {
            if (this.loopwait.Enabled)
                return;

            if ((Enabled) && (animationIndex >= 0))
            {
                if (batch)
                {
                    SpriteBatchExtension.Begin(spriteBatch);
                }
                try
                {
                    Rectangle rect = this.sheet.SourceRectangle(this.animationIndex);
                    rect.Y += srcRect.Y;
                    rect.Height = srcRect.Height;

                    spriteBatch.Draw(this.sheet.Texture,
                        drawPosition + new Vector2(this.DrawOffsetX, this.DrawOffsetY) + this.scaleOffset,
                        rect, fadeColor, this.Rotation, Vector2.Zero, this.Scale, SpriteEffects.None, 0.0f);

                }
                finally
                {
                    if (batch)
                    {
                        spriteBatch.End();
                    }
                }
            }
        }
        /// <summary>
        /// Stretches the frame into destRect and ignores the draw offsets, the scale offset,
        /// Rotation and Scale.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Rectangle destRect, Color fadeColor, bool batch)
        {
            if (this.loopwait.Enabled)
                return;

            if ((Enabled) && (animationIndex >= 0))
            {
                if (batch)
                {
                    SpriteBatchExtension.Begin(spriteBatch);
                }
                try
                {

                    spriteBatch.Draw(this.sheet.Texture,
                        destRect,
                        this.sheet.SourceRectangle(this.animationIndex), fadeColor);

                }
                finally
                {
                    if (batch)
                    {
                        spriteBatch.End();
                    }
                }
            }
        }

    }
}
