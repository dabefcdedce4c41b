/*
 * Defines two plain data holders for a wheel: a field with a text position and Stop and Hot flags,
 * and an indicator with a Hot flag, an angle and the index of its field.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using RENNONEX.Core;
using RENNONEX.Core.RNG;
using RENNONEX.Core.SpriteBatchExt;
using RENNONEX.Core.Timer;
using RENNONEX.Core.Widgets;
using Take5.Game;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

namespace Take5.Objects
{
    internal class WheelField
    {
        public Vector2 TextPosition;
        public Boolean Stop;
        public Boolean Hot;
    }

    internal class WheelIndicator
    {
        public Boolean Hot;
        public Single Angle;
        public Int32 FieldIndex;
    }
}
