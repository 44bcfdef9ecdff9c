using Microsoft.VisualBasic.ApplicationServices;
using System.Windows.Input;
using FmuGenerator.Commands;
using Unity;

namespace FmuGenerator.ViewModels
{
    /// <summary>
    /// The view model of the about information of the application, accessible via the context menu.
    /// </summary>
    public class AboutFmuGeneratorViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AboutFmuGeneratorViewModel"/> class.
        /// </summary>
        /// <param name="unityContainer">Injected instance of the unity container.</param>
        public AboutFmuGeneratorViewModel(IUnityContainer unityContainer)
        {
            ApplicationBase appInfo = new ApplicationBase();
            Version = "Version " + appInfo.Info.Version;
            CompanyName = appInfo.Info.CompanyName;
            Copyright = appInfo.Info.Copyright;
            // Resolved from the container so the command gets its own injected dependencies.
            OpenLicenseAgreementCommand = unityContainer.Resolve<OpenUrlCommand>();
        }

        /// <summary>
        /// Gets the version info of the application.
        /// </summary>
        public string Version { get; }

        /// <summary>
        /// Gets the company name of the application.
        /// </summary>
        public string CompanyName { get; }

        /// <summary>
        /// Gets copyright information of the application
        /// </summary>
        public string Copyright { get; }

        /// <summary>
        /// Gets the command to open the license agreement.
        /// </summary>
        public ICommand OpenLicenseAgreementCommand { get; }
    }
}
