// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): colours, drawables, units.
using System.Collections.Generic;

namespace Android.Graphics
{
    public struct Color
    {
        static readonly Dictionary<uint, string> names = new Dictionary<uint, string>();
        readonly uint argb;

        Color(uint argb) { this.argb = argb; }

        static Color Named(uint argb, string name)
        {
            names[argb] = name;
            return new Color(argb);
        }

        public static Color White { get; } = Named(0xFFFFFFFF, "White");
        public static Color Black { get; } = Named(0xFF000000, "Black");
        public static Color Red { get; } = Named(0xFFFF0000, "Red");
        public static Color Green { get; } = Named(0xFF008000, "Green");
        public static Color LightGreen { get; } = Named(0xFF90EE90, "LightGreen");
        public static Color LightGray { get; } = Named(0xFFD3D3D3, "LightGray");
        public static Color Gray { get; } = Named(0xFF808080, "Gray");
        public static Color LightBlue { get; } = Named(0xFFADD8E6, "LightBlue");
        public static Color LightSalmon { get; } = Named(0xFFFFA07A, "LightSalmon");
        public static Color LavenderBlush { get; } = Named(0xFFFFF0F5, "LavenderBlush");
        public static Color Transparent { get; } = Named(0x00000000, "Transparent");

        public override string ToString()
        {
            return names.TryGetValue(argb, out string name) ? name : "#" + argb.ToString("X8");
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        /// <summary>
        /// This stub drops the colour, while Android's ColorDrawable keeps and draws it.
        /// </summary>
        public ColorDrawable(Android.Graphics.Color color) { }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Dip = 1, Sp = 2 }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// This is fixed at 1 in this stub, while Android reports the screen's real density.
        /// </summary>
        public float Density { get; } = 1;
    }

    public class TypedValue : Java.Lang.Object
    {
        // Density and scaled density are 1 on the stand-in device.
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) { return value; }
    }
}

namespace Android.Text
{
    public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2 }
}
