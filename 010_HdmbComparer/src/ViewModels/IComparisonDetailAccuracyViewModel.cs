/*
 * Holds the accuracy, threshold and absolute-or-not flag for a comparison detail, each nullable so
 * it can be left unset.
 */
using Dordanor.Translation;

namespace HdmbComparer.ViewModels
{
    public interface IComparisonDetailAccuracyViewModel
    {
        bool? IsAbsoluteAccuracy { get; set; }

        double? Accuracy { get; set; }

        double? Threshold { get; set; }

        ILocalizedResourceProvider ResourceProvider { get; }
    }
}
