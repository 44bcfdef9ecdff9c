namespace Visualizer.Tools
{
    /// <summary>
    /// Provides some common operation for <see cref="System.Windows.Size"/>.
    /// </summary>
    public static class SizeExtension
    {
        /// <summary>
        /// Get rescaled size.
        /// </summary>
        /// <param name="originalSize">The original size / the size to be resized. Set it to zero size if the area is to be resized</param>
        /// <param name="areaW">The width of the area we want to resize to.</param>
        /// <param name="areaH">The height of the area we want to resize to.</param>
        public static System.Windows.Size GetRescaledToFit(this System.Windows.Size originalSize, double areaW, double areaH)
        {
            // A zero dimension gives ratio 1, so an all-zero size returns the area unchanged.
            double smallestWidthRatio = originalSize.Width == 0 ? 1 : originalSize.Width / areaW;
            double smallestHeightRatio = originalSize.Height == 0 ? 1 : originalSize.Height / areaH;

            // The smaller ratio wins and the result keeps the area's aspect ratio. E.g. 200x100 in
            // 400x400: ratios 0.5 and 0.25, result 100x100.
            double last = smallestWidthRatio > smallestHeightRatio ? smallestHeightRatio : smallestWidthRatio;

            var resizedWidth = areaW * last;
            var resizedHeight = areaH * last;

            return new System.Windows.Size { Width = resizedWidth, Height = resizedHeight };
        }//end func.
    }
}//end Visualizer.Tools.
