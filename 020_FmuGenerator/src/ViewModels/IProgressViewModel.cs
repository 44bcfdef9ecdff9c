/*
 * Declares bindable progress state: a numeric value, busy text, and busy and cancel flags.
 */
namespace FmuGenerator.ViewModels
{
    public interface IProgressViewModel
    {
        int ProgressValue { get; set; }
        string BusyContent { get; set; }
        bool IsBusy { get; set; }
        bool CanCancel { get; set; }
    }
}
