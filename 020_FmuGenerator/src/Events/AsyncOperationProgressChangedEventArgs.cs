/*
 * Carries a progress value and a busy label. UpdateService sends the label "InstallingUpdate".
 */
namespace FmuGenerator.Events
{
    public class AsyncOperationProgressChangedEventArgs
    {
        public int ProgressValue { get; set; }

        public string BusyContent { get; set; }
    }
}
