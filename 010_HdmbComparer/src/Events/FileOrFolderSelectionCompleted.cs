/*
 * Prism event announcing the file or folder name that was chosen.
 */
using Prism.Events;

namespace HdmbComparer.Events
{
	public class FileOrFolderSelectionCompleted : PubSubEvent<FileOrFolderSelectionCompletedEventArgs>
	{
	}
}
