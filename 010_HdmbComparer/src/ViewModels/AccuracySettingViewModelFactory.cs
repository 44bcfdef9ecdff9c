/*
 * Builds accuracy setting view models by resolving one from the injected Unity container and then
 * initializing it with the given setting. Resolving first lets Unity inject its dependencies
 * before Initialize uses them.
 */
using HdmbComparer.Configuration;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class AccuracySettingViewModelFactory : IAccuracySettingViewModelFactory
    {
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }


        public IAccuracySettingViewModel Create(IComparerAccuracySetting setting)
        {
            var accuracySettingViewModel = UnityContainer.Resolve<IAccuracySettingViewModel>();
            accuracySettingViewModel.Initialize(setting);
            return accuracySettingViewModel;
        }
    }
}
