/*
 * Event data holding a pay line and the two flags Loop and Finished, all set once in the
 * constructor.
 */
using System;
using Take5.Logic;

namespace Take5.Reels
{
	public class WinLineEventArgs : EventArgs
	{
		public PayLine PayLine { get; private set; }
		public bool Loop { get; private set; }
		public bool Finished { get; private set; }

		public WinLineEventArgs(PayLine payLine, bool loop, bool finished)
		{
			PayLine = payLine;
			Loop = loop;
			Finished = finished;
		}
	}
}
