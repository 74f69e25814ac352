/*
 * Names anchor points a sprite's origin can be preset to: corners, center and edge midpoints.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    public enum OriginPreset
    {
        None,
        UpperLeft,
        UpperRight,
        LowerLeft,
        LowerRight,
        Center,
        TopCenter,
        BottomCenter,
        LeftCenter,
        RightCenter
    }
}
