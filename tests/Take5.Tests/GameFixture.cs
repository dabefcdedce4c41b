using System;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Take5.Game;
using Take5.Reels;
using Xunit;

namespace Take5.Tests
{
	/// <summary>
	/// One started game for the tests that need its window and content; each test plays a
	/// Slotmachine of its own on the game's widget manager.
	/// </summary>
	public class GameFixture : IDisposable
	{
		public Take5Game Game = new Take5Game();
		TimeSpan total;

		/// <summary>
		/// MonoGame's loop runs the graphics work that loading threads hand to the game's thread
		/// after each frame; RunOneFrame does not, so Run does it.
		/// </summary>
		static MethodInfo threadingRun = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

		public GameFixture()
		{
			Game.RunOneFrame();
		}

		public Slotmachine NewSlotmachine()
		{
			Slotmachine.Offset = Vector2.Zero;
			Slotmachine slotmachine = new Slotmachine(Game.manager, null);
			slotmachine.LoadContent(Game.Content);
			Game.manager.Root = slotmachine;
			return slotmachine;
		}

		/// <summary>
		/// Runs the widget manager for the given time in steps of 50 ms, then draws one frame.
		/// </summary>
		public void Run(int milliseconds)
		{
			for (int time = 0; time < milliseconds; time += 50) {
				total += TimeSpan.FromMilliseconds(50);
				Game.manager.Update(new GameTime(total, TimeSpan.FromMilliseconds(50)));
				threadingRun.Invoke(null, null);
			}
			Game.RunOneFrame();
		}

		/// <summary>
		/// Runs frames while a loading thread works, for five seconds at most.
		/// </summary>
		public void RunWhile(Func<bool> loading)
		{
			for (int frame = 0; frame < 500 && loading(); frame++) {
				Thread.Sleep(10);
				Run(50);
			}
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	[CollectionDefinition("game")]
	public class GameCollection : ICollectionFixture<GameFixture>
	{
	}
}
