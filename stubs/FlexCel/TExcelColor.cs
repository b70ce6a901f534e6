// Stand-in for FlexCel.Core.TExcelColor (FlexCel is not served): an automatic colour or a theme
// colour with a tint, handed on to ClosedXML as an XLColor.
using System;
using ClosedXML.Excel;

namespace FlexCel.Core
{
    public struct TExcelColor
    {
        private readonly bool _isTheme;
        private readonly TThemeColor _themeColor;
        private readonly double _tint;

        private TExcelColor(TThemeColor themeColor, double tint)
        {
            _isTheme = true;
            _themeColor = themeColor;
            _tint = tint;
        }

        /// <summary>The colour Excel picks itself (the default value).</summary>
        public static TExcelColor Automatic => default(TExcelColor);

        /// <summary>A theme colour; a negative tint darkens it, a positive one lightens it (-1 to 1).</summary>
        public static TExcelColor FromTheme(TThemeColor themeColor, double tint)
        {
            if (tint < -1 || tint > 1)
                throw new ArgumentOutOfRangeException(nameof(tint));
            return new TExcelColor(themeColor, tint);
        }

        internal XLColor ToXLColor()
        {
            if (!_isTheme)
                // Indexed colour 64 is the system foreground: what Excel shows as "Automatic".
                return XLColor.FromIndex(64);

            switch (_themeColor)
            {
                case TThemeColor.Background1:
                    return XLColor.FromTheme(XLThemeColor.Background1, _tint);
                default:
                    throw new ArgumentOutOfRangeException(nameof(_themeColor));
            }
        }
    }
}
