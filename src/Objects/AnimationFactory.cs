/*
 * Builds the SlotAnimation for a type. The win-alert border gets a glow animation, and every other
 * type is cast by number to a SlotSymbol, so those values must match.
 */
using RENNONEX.Core.Interfaces;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;

namespace Take5.Objects
{
    public class AnimationFactory
    {


        public static SlotAnimation CreateAnimation(SlotAnimationType type, IWidgetManager manager)
        {
            if (type == SlotAnimationType.WinalertBorder)
            {
                return new WinAlertGlowAnimation("Textures/winalertborder");
            }
            else
            {
                return new SymbolWinAnimation((Logic.SlotSymbol)type);
            }
        }

    }
}
