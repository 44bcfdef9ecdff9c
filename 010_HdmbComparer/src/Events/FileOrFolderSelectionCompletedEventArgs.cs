/*
 * Payload pairing a chosen file or folder name with a target object.
 */
namespace HdmbComparer.Events
{
	public class FileOrFolderSelectionCompletedEventArgs
	{
		public object Target { get; set; }
		public string FileOrFolderName { get; set; }
	}
}
