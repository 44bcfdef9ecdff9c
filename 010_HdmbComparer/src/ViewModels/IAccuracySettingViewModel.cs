/*
 * Editable view of one accuracy setting: its unit category is read-only, while accuracy, threshold
 * and the unit chosen from AvailableUnits can be changed.
 */
using HdmbComparer.Configuration;
using System.Collections.Generic;

namespace HdmbComparer.ViewModels
{
    public interface IAccuracySettingViewModel
    {
        string UnitCategory { get; }

        double Accuracy { get; set; }

        double Threshold { get; set; }

        IList<string> AvailableUnits { get; }

        string SelectedUnit { get; set; }

        void Initialize(IComparerAccuracySetting accuracySetting);
    }
}
