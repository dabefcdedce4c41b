/*
 * Runs two animation checks on the shared started game: StopAt must halt a running animation on
 * the asked frame and turn it off, and a symbol animation must draw its frame tinted by the given
 * colour and moved right by DrawOffsetX.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
using Take5.Objects;
using Xunit;

namespace Take5.Tests
{
	[Collection("game")]
	public class AnimationTests
	{
		GameFixture game;

		public AnimationTests(GameFixture game)
		{
			this.game = game;
		}

		[Fact]
		public void AnAnimationStoppedAtAFrameStaysOnIt()
		{
			Animation animation = new Animation(game.Game.manager, null) { AnimationFrameCount = 10, AnimationFramesPerSecond = 10, Enabled = true };
			animation.StopAt(3);
			// Five 100 ms updates at 10 frames per second pass five frames, yet the run is
			// expected to halt on index 3.
			for (int frame = 1; frame <= 5; frame++)
				animation.Update(new GameTime(TimeSpan.FromMilliseconds(100 * frame), TimeSpan.FromMilliseconds(100)));
			Assert.False(animation.Enabled);
			Assert.Equal(3, animation.animationIndex);
		}

		[Fact]
		public void AStripOfAFrameIsDrawnWithItsFadeColourAtItsOffset()
		{
			GraphicsDevice device = game.Game.GraphicsDevice;
			Texture2D texture = new Texture2D(device, 4, 4);
			// The 32 entries hold the later readback of the 8x4 target; only the first 16 fill the
			// 4x4 texture.
			Color[] pixels = new Color[32];
			Array.Fill(pixels, Color.White);
			texture.SetData(pixels, 0, 16);
			SymbolMovieAnimation animation = new SymbolMovieAnimation("none", 1, 12) { Enabled = true, DrawOffsetX = 2 };
			animation.sheet = new SpriteSheet(texture, new[] { new Rectangle(0, 0, 4, 4) });
			RenderTarget2D target = new RenderTarget2D(device, 8, 4);
			device.SetRenderTarget(target);
			device.Clear(Color.Transparent);
			SpriteBatch spriteBatch = new SpriteBatch(device);
			animation.Draw(spriteBatch, Vector2.Zero, new Rectangle(0, 0, 4, 4), Color.Red, true);
			device.SetRenderTarget(null);
			target.GetData(pixels);
			// Offset 2 leaves column 0 clear, and white tinted red is red.
			Assert.Equal(Color.Transparent, pixels[0]);
			Assert.Equal(Color.Red, pixels[2]);
		}
	}
}
