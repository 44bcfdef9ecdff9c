/*
 * Target is the command parameter, which tells subscribers where the chosen path belongs.
 */
namespace FmuGenerator.Events
{
    public class FileOrFolderSelectionCompletedEventArgs
    {
        public object Target { get; set; }
        public string FileOrFolderName { get; set; }
    }
}
