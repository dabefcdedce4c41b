/*
 * Plays a ladder outside any slot machine by calling its Update in 50 ms steps. One test pushes
 * from 40 until it loses on the zero rung or reaches the top prize. The other checks that a high
 * start scrolls the static Slotmachine.Offset, and that Stop scrolls it back and raises OnStop.
 */
using System;
using Microsoft.Xna.Framework;
using RENNONEX.Core.Particles;
using Take5.Objects;
using Take5.Reels;
using Xunit;

namespace Take5.Tests
{
	[Collection("game")]
	public class LadderTests
	{
		/// <summary>
		/// These are the rung values from the top prize down to the losing zero, and every push
		/// must land on one of them.
		/// </summary>
		static int[] leftValues = { 6000, 3000, 1500, 750, 500, 250, 120, 80, 40, 20, 10, 0 };

		GameFixture game;
		Ladder ladder;
		TimeSpan total;

		public LadderTests(GameFixture game)
		{
			this.game = game;
			// Offset is static and shared by all tests, so it is reset before the scroll test
			// measures it.
			Slotmachine.Offset = Vector2.Zero;
			ladder = new Ladder(game.Game.manager, null, "Textures/ladder", true, new ParticleFireWorks(game.Game.manager, null));
			ladder.LoadContent(game.Game.Content);
		}

		void Run(int milliseconds)
		{
			for (int time = 0; time < milliseconds; time += 50) {
				total += TimeSpan.FromMilliseconds(50);
				ladder.Update(new GameTime(total, TimeSpan.FromMilliseconds(50)));
			}
		}

		/// <summary>
		/// Pushes, as the gamble button does, until the game is lost or the top prize is won (the
		/// button is off then); every step lands on a rung.
		/// </summary>
		bool PushToTheEnd()
		{
			// The loop is capped at 500 pushes, so a ladder that never ends fails the test instead
			// of hanging it.
			for (int push = 0; push < 500 && ladder.Active && ladder.Punkte != leftValues[0]; push++) {
				ladder.Push();
				Run(600);
				Assert.Contains(ladder.Punkte, leftValues);
			}
			return ladder.GameOver;
		}

		[Fact]
		public void PushesClimbOrDropUntilTheZeroRungLosesOrTheTopWins()
		{
			bool lost = false;
			ladder.OnLose += (sender, e) => lost = true;
			ladder.Start(40);
			Assert.Equal(40, ladder.Punkte);
			if (PushToTheEnd()) {
				Assert.True(lost);
				Assert.Equal(0, ladder.Punkte);
				Assert.False(ladder.CanCollect);
				ladder.Push();
				Assert.Equal(0, ladder.Punkte);
			}
			else
				Assert.Equal(6000, ladder.Punkte);
		}

		[Fact]
		public void AHighWinScrollsTheLadderIntoViewAndStopScrollsItBack()
		{
			bool stopped = false;
			ladder.OnStop += (sender, e) => stopped = true;
			ladder.Start(700);
			Run(600);
			Assert.Equal(758, Slotmachine.Offset.Y);
			ladder.Stop();
			Run(600);
			Assert.True(stopped);
			Assert.Equal(0, Slotmachine.Offset.Y);
		}
	}
}
