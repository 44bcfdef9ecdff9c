using Dordanor.Translation;

namespace HdmbComparer.ViewModels
{
    public interface IAboutDialogViewModel
    {
        string Version { get; }

        string CompanyName { get; }

        string Copyright { get; }

        ILocalizedResourceProvider ResourceProvider { get; }
    }
}
