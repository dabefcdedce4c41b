namespace Take5.Objects
{
    /// <summary>
    /// One win animation per symbol, 0 to 7 in the order of SlotSymbol, then the win-alert border.
    /// </summary>
    public enum SlotAnimationType
    {
        None = -1,
        Seven,
        Bell,
        Star,
        Melon,
        Plum,
        Lemon,
        Orange,
        Cherry,
        WinalertBorder
    }

    public enum AnimationType
    {
        Loop,
        Once
    }
}
