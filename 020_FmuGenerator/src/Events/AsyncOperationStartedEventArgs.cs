/*
 * Says whether the started operation may be cancelled. Updates send false.
 */
namespace FmuGenerator.Events
{
    public class AsyncOperationStartedEventArgs
    {
        public bool CanCancel { get; set; }
    }
}
