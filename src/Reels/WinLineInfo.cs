/*
 * Overlay that draws the five win-line textures at half strength, each at its LinePositions spot
 * shifted by Slotmachine.Offset. The textures live in their own content manager, "winlineinfo".
 * StartLoading fills it on a background thread while the manager's loading flag is set. After the
 * out transition, the textures are dropped and that content manager is unloaded.
 */
using System;
using System.Threading;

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
	public class WinLineInfo : Widget
	{
		/// <summary>
		/// Static and volatile so that threads polling IsLoading see the loader thread's final
		/// write.
		/// </summary>
		private static volatile bool isLoading = false;

		public static bool IsLoading
		{
			get { return isLoading;}
		}

		public WinLineInfo (IWidgetManager manager, IWidget parent) :base(manager, parent)
		{
			ManualLoading = true;
			manager.CreateContent ("winlineinfo", "Content");
		}

		public void StartLoading()
		{
			// Both flags are set before the thread starts, so IsLoading is already true when this
			// call returns.
			manager.InGameLoading = true;
			isLoading = true;
			new Thread (ThreadLoadContent).Start ();
		}

		protected void ThreadLoadContent(Object stateInfo)
		{
			ManualLoadContent (manager.ContentByName ("winlineinfo"));
			manager.InGameLoading = false;
			isLoading = false;
		}

		protected override void DoAfterOutTransition ()
		{
			this.UnLoadContent ();
			manager.ContentByName ("winlineinfo").Unload ();
		    // Forces a collection so the released textures are reclaimed right away.
		    GC.Collect();
			base.DoAfterOutTransition ();
		}

		Texture2D[] texture = new Texture2D[3];

		#region Load/UnLoadContent
		public override void LoadContent (ContentManager content)
		{
			if (CanLoadContent) {
				texture[0] =content.Load<Texture2D>("Textures/Winlines/Winline123");
				texture[1] =content.Load<Texture2D>("Textures/Winlines/Winline4");
				texture[2] =content.Load<Texture2D>("Textures/Winlines/Winline5");
			}

			base.LoadContent (content);
		}

		public override void UnLoadContent ()
		{
			for(int i=0; i<3; i++)
				texture [i] = null;
			base.UnLoadContent ();
		}
		#endregion

		#region Draw
		public override void Draw (SpriteBatch spriteBatch)
		{
			SpriteBatchExtension.Begin (spriteBatch);
			try {
				spriteBatch.Draw(texture[0], LinePositions.Position(1)+Slotmachine.Offset, this.FadeColor*0.5f);
				spriteBatch.Draw(texture[0], LinePositions.Position(2)+Slotmachine.Offset, this.FadeColor*0.5f);
				spriteBatch.Draw(texture[0], LinePositions.Position(3)+Slotmachine.Offset, this.FadeColor*0.5f);
				spriteBatch.Draw(texture[1], LinePositions.Position(4)+Slotmachine.Offset, this.FadeColor*0.5f);
				spriteBatch.Draw(texture[2], LinePositions.Position(5)+Slotmachine.Offset, this.FadeColor*0.5f);
			}
			finally {
				spriteBatch.End ();
			}

			base.Draw (spriteBatch);
		}
		#endregion

		protected override void DoInitWidget ()
		{
			
			base.DoInitWidget ();
		}
	}
}
