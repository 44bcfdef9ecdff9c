/*
 * Payload telling subscribers whether the started operation can be cancelled.
 */
namespace HdmbComparer.Events
{
	public class AsyncOperationStartedEventArgs
	{
		public bool CanCancel { get; set; }
	}
}
