using UnityEngine;

namespace Sylania
{
    /// <summary>
    /// Packs a colour into one ARGB integer (alpha in the high byte) and back.
    /// </summary>
    public static class ColorUtils
    {
        public static Color32 ARGB(uint argb)
        {
            return new Color32((byte)(argb >> 16), (byte)(argb >> 8), (byte)argb, (byte)(argb >> 24));
        }

        public static uint ARGB(Color32 c)
        {
            return ((uint)c.a << 24) | ((uint)c.r << 16) | ((uint)c.g << 8) | c.b;
        }
    }
}
