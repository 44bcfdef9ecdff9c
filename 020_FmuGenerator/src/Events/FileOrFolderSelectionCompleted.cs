/*
 * Prism event announcing a chosen path together with the requesting command parameter.
 */
using Prism.Events;

namespace FmuGenerator.Events
{
    public class FileOrFolderSelectionCompleted : PubSubEvent<FileOrFolderSelectionCompletedEventArgs> { }
}
