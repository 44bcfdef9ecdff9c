using Dordanor.Translation;
using Microsoft.VisualBasic.ApplicationServices;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class AboutHdmbComparerViewModel : IAboutDialogViewModel
    {
        public AboutHdmbComparerViewModel(IUnityContainer unityContainer)
        {
            var appBase = new ApplicationBase();
            Version = "Version " + appBase.Info.Version;
            CompanyName = appBase.Info.CompanyName;
            Copyright = appBase.Info.Copyright;

            ResourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();
        }

        public string Version { get; }
        public string CompanyName { get; }
        public string Copyright { get; }

        public ILocalizedResourceProvider ResourceProvider { get; }
    }
}
