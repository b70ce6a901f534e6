/*
 * Builds a fixed list of eight named screen sizes, covering desktop, laptop, tablets and phones in
 * both orientations. Each entry starts inactive, so a caller must set Active on the ones it wants
 * to capture.
 */
namespace AltaRio.Core.Scrapers
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Capture HTML at these screen sizes as seen on the major gadget types
    /// such as laptop, tablet and phone.
    /// </summary>
    public class ScreenCaptureResolution
    {
        #region Public Properties

        public ScreenResolution ScreenResolution { get; set; } // enum type

        public Boolean Active { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Width comes before height, so each portrait entry swaps its landscape partner's numbers:
        /// LargeTabletLandscape is 1024 by 768 and LargeTabletPortrait is 768 by 1024. The desktop
        /// and laptop entries share the same height of 768.
        /// </summary>
        public static List<ScreenCaptureResolution> CreateDefaultResolutions()
        {
            return new List<ScreenCaptureResolution>
            {
                CreateScreenCaptureResolution(ScreenResolution.Desktop, 1280, 768),
                CreateScreenCaptureResolution(ScreenResolution.Laptop, 1366, 768),
                CreateScreenCaptureResolution(ScreenResolution.LargeTabletLandscape, 1024, 768),
                CreateScreenCaptureResolution(ScreenResolution.SmallTabletLandscape, 800, 480),
                CreateScreenCaptureResolution(ScreenResolution.LargeTabletPortrait, 768, 1024),
                CreateScreenCaptureResolution(ScreenResolution.SmallTabletPortrait, 480, 800),
                CreateScreenCaptureResolution(ScreenResolution.PhoneLandscape, 480, 320),
                CreateScreenCaptureResolution(ScreenResolution.PhonePortrait, 320, 480)
            };
        }

        /// <summary>
        /// Active is always false here, whatever size is passed in.
        /// </summary>
        public static ScreenCaptureResolution CreateScreenCaptureResolution(ScreenResolution screenResolution, int width, int height)
        {
            return new ScreenCaptureResolution
            {
                ScreenResolution = screenResolution,
                Active = false,
                Width = width,
                Height = height
            };
        }

        #endregion
    }
}
