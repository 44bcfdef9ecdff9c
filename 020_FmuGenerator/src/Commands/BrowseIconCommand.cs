namespace FmuGenerator.Commands
{
    /// <summary>
    /// A command for browsing a resource file of the file system.
    /// <para/>
    /// This command allows specifying more than one distinct paths for a dependant case e.g. for an fmu and icon file.
    /// </summary>
    // ReSharper disable once UnusedMember.Global  Because it's a dynamic command
    public class BrowseIconCommand : BrowseFileCommand
    {
        /// <summary>
        /// A null initial directory leaves the dialog's starting folder to the dialog itself.
        /// </summary>
        public BrowseIconCommand()
            : base(@"Png Files(*.png;) | *.png;", null)
        {
        }
    }
}
