/*
 * Creates an accuracy setting view model for a given comparer accuracy setting.
 */
using HdmbComparer.Configuration;

namespace HdmbComparer.ViewModels
{
    public interface IAccuracySettingViewModelFactory
    {
        IAccuracySettingViewModel Create(IComparerAccuracySetting setting);
    }
}
