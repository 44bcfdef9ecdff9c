/*
 * Maps wizard page indices 1 to 5 to a half-opaque highlight fill, a stroke brush, and a solid
 * spreadsheet pattern fill built from the fill colour. The static constructor builds both maps
 * before first use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Dordanor.VellelioLab.Io.Excel.Util
{
    public class ExcelWizardBrushRepository
    {
        /// <summary>
        /// Applied as the brush's Opacity, not as the colour's alpha.
        /// </summary>
        private const double Opacity = 0.5;

        private static readonly Dictionary<int, SolidColorBrush> FillBrushes;
        private static readonly Dictionary<int, SolidColorBrush> StrokeBrushes;

        public static SolidColorBrush GetStrokeBrushForIndex(int index)
        {
            if (!StrokeBrushes.ContainsKey(index))
            {
                // Any index outside 1 to 5 throws; these are the indices of the wizard's
                // spreadsheet pages.
                throw new ArgumentOutOfRangeException();
            }

            return StrokeBrushes[index];
        }

        public static SolidColorBrush GetFillBrushForIndex(int index)
        {
            if (!FillBrushes.ContainsKey(index))
            {
                throw new ArgumentOutOfRangeException();
            }

            return FillBrushes[index];
        }

        public static IFill GetFillPatternForIndex(int index)
        {
            // Color does not include the brush's Opacity, so the pattern uses the named colour at
            // full alpha. LawnGreen for page 1 gives A of 255, not half.
            var color = GetFillBrushForIndex(index).Color;
            return new PatternFill(PatternType.Solid, Color.FromArgb(color.A, color.R, color.G, color.B),
                                   Colors.Transparent);
        }

        static ExcelWizardBrushRepository()
        {
            // Opacity is set at creation, so these brushes are not frozen and every spreadsheet
            // that uses an index shares the same instance.
            FillBrushes = new Dictionary<int, SolidColorBrush>
                          {
                              {1, new SolidColorBrush(Colors.LawnGreen) {Opacity = Opacity}},
                              {2, new SolidColorBrush(Colors.DeepSkyBlue) {Opacity = Opacity}},
                              {3, new SolidColorBrush(Colors.Gold) {Opacity = Opacity}},
                              {4, new SolidColorBrush(Colors.OrangeRed) {Opacity = Opacity}},
                              {5, new SolidColorBrush(Colors.Violet) {Opacity = Opacity}}
                          };

            StrokeBrushes = new Dictionary<int, SolidColorBrush>
                            {
                                {1, Brushes.Green},
                                {2, Brushes.Blue},
                                {3, Brushes.DarkGoldenrod},
                                {4, Brushes.DarkRed},
                                {5, Brushes.DarkViolet}
                            };
        }
    }
}
