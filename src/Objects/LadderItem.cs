using Microsoft.Xna.Framework;

namespace Take5.Objects
{
    internal enum LadderState
    {
        None,
        Switch,
        Playoff,
        Collect,
        GameOver,
        TopWin
    }

    internal enum LadderItemType
    {
        Number,
        Playoff
    }

    internal enum LadderButtonType
    {
        Gamble,
        Collect
    }

    /// <summary>
    /// One rung of the gamble ladder and where its plain and hot images are cut from the sheet.
    /// </summary>
    internal class LadderItem
    {
        public int Value;
        public LadderItemType ItemType;
        public bool Hot;
        public Rectangle SourceRect;
        public Rectangle SourceRectHot;
        public int Height;
    }
}
