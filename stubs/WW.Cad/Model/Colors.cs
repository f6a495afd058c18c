// Stands in for the colour types of the commercial CAD library WW.Cad (not served): ArgbColor, and the entity colour
// (ByLayer, ByBlock or an AutoCAD colour index) with EntityColors.White; the index gives an RGB colour through the
// usual AutoCAD palette.
using WW.Cad.Base;

namespace WW
{
    public readonly record struct ArgbColor(byte A, byte R, byte G, byte B)
    {
        public static ArgbColor FromRgb(byte r, byte g, byte b) => new(255, r, g, b);

        /// <summary>The RGB colour of an AutoCAD colour index (1 red ... 7 white, 8/9 greys, 10-249 hues, 250-255 greys).</summary>
        public static ArgbColor FromColorIndex(short index)
        {
            switch (index)
            {
                case 1: return FromRgb(255, 0, 0);
                case 2: return FromRgb(255, 255, 0);
                case 3: return FromRgb(0, 255, 0);
                case 4: return FromRgb(0, 255, 255);
                case 5: return FromRgb(0, 0, 255);
                case 6: return FromRgb(255, 0, 255);
                case 8: return FromRgb(128, 128, 128);
                case 9: return FromRgb(192, 192, 192);
            }
            if (index >= 250 && index <= 255)
            {
                var grey = (byte)(51 + (index - 250) * 40);
                return FromRgb(grey, grey, grey);
            }
            if (index < 10 || index > 249)
                return FromRgb(255, 255, 255);

            // Hues run in steps of 15 degrees per ten indexes; the last digit picks brightness (pairs) and a paler tint (odd).
            var hue = (index / 10 - 1) * 15.0;
            var row = index % 10;
            var value = new[] { 1.0, 0.8, 0.6, 0.5, 0.3 }[row / 2];
            var saturation = row % 2 == 0 ? 1.0 : 0.5;
            return FromHsv(hue, saturation, value);
        }

        private static ArgbColor FromHsv(double hue, double saturation, double value)
        {
            var c = value * saturation;
            var x = c * (1 - System.Math.Abs(hue / 60 % 2 - 1));
            var m = value - c;
            var (r, g, b) = (int)(hue / 60) switch
            {
                0 => (c, x, 0.0),
                1 => (x, c, 0.0),
                2 => (0.0, c, x),
                3 => (0.0, x, c),
                4 => (x, 0.0, c),
                _ => (c, 0.0, x)
            };
            return FromRgb((byte)((r + m) * 255), (byte)((g + m) * 255), (byte)((b + m) * 255));
        }
    }
}

namespace WW.Cad.Base
{
    public enum ColorType
    {
        ByLayer,
        ByBlock,
        ByColor
    }

    public readonly record struct EntityColor(ColorType ColorType, short ColorIndex)
    {
        /// <summary>From DXF group code 62: 256 is ByLayer, 0 ByBlock, anything else a colour index.</summary>
        public static EntityColor FromDxfCode(short code) => code switch
        {
            256 => EntityColors.ByLayer,
            0 => EntityColors.ByBlock,
            _ => new EntityColor(ColorType.ByColor, System.Math.Abs(code))
        };
    }

    public static class EntityColors
    {
        public static readonly EntityColor ByLayer = new(ColorType.ByLayer, 256);
        public static readonly EntityColor ByBlock = new(ColorType.ByBlock, 0);
        public static readonly EntityColor White = new(ColorType.ByColor, 7);
    }
}
