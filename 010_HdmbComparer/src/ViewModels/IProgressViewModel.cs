/*
 * Describes the progress of ongoing work: a progress value, busy text, a busy flag and whether
 * cancelling is allowed.
 */
namespace HdmbComparer.ViewModels
{
    public interface IProgressViewModel
    {
        int ProgressValue { get; set; }

        string BusyContent { get; set; }

        bool IsBusy { get; set; }

        bool CanCancel { get; set; }
    }
}
