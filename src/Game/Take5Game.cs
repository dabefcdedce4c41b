/*
 * Sets up a 1280x720 window, builds the widget manager with two named content managers and a
 * Slotmachine as its root, and hands each frame's update and draw to that manager. The Escape key
 * ends the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using RENNONEX.Core.Widgets;

using Take5.Reels;

namespace Take5.Game
{
	/// <summary>
	/// The start: a 1280x720 window with the widget manager and the Slotmachine as its root.
	/// </summary>
	public class Take5Game : Microsoft.Xna.Framework.Game
	{
		GraphicsDeviceManager graphics;
		SpriteBatch spriteBatch;
		internal WidgetManager manager;

		public Take5Game()
		{
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferWidth = 1280;
			graphics.PreferredBackBufferHeight = 720;
			Content.RootDirectory = "Content";
			IsMouseVisible = true;
		}

		protected override void Initialize()
		{
			TouchPanel.EnabledGestures = GestureType.Tap;
			manager = new WidgetManager(Services);
			// Slotmachine later fetches the "winanimation" content by name for its free-game
			// multiplier animation.
			manager.CreateContent("winanimation", "Content");
			manager.CreateContent("ladder", "Content");
			manager.Root = new Slotmachine(manager, null);
			// base.Initialize calls LoadContent, which loads through manager.Root, so the root
			// must be set before this call.
			base.Initialize();
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);
			manager.Root.LoadContent(Content);
		}

		protected override void Update(GameTime gameTime)
		{
			if (Keyboard.GetState().IsKeyDown(Keys.Escape))
				Exit();
			manager.Update(gameTime);
			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);
			manager.Draw(spriteBatch);
			base.Draw(gameTime);
		}

		public static void Main()
		{
			using (Take5Game game = new Take5Game())
				game.Run();
		}
	}
}
