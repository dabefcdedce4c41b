/*
 * A named list of LadderItem values; it adds no behaviour to List<LadderItem>, and its constructor
 * only calls the base constructor.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Widgets;
using Take5.Logic;
namespace Take5.Objects
{
  internal class LadderItemList : List<LadderItem>
  {
    public LadderItemList() : base()
    {

    }
  }
}
